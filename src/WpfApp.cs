/*
 * Entry point: it sets MainWindow.xaml as the startup window and runs the WPF application.
 */
namespace App.XEdit
{
	using System;
	using System.Windows;

	public class WpfApp : Application
	{
		public void InitializeComponent()
		{
			this.StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
		}

		[STAThread]
		public static void Main()
		{
			WpfApp wpfApp = new WpfApp();
			wpfApp.InitializeComponent();
			wpfApp.Run();
		}
	}
}
