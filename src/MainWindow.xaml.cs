/*
 * Builds the main ribbon window. The shared application is started before the XAML loads, and the
 * editor is then attached to the ribbon and the forms host.
 */
namespace App.XEdit
{
	using System.Windows;
	using System.Windows.Forms.Integration;
	using B3.AppKit;
	using B3.XmlMdiEditorKit;
	using MI = Microsoft.Windows.Controls;

	public partial class MainWindow : CustomRibbonWindow
	{
		public MainWindow()
			: base()
		{
			new XEditApplication().StartUpShared();

			InitializeComponent();

			this.Initialize<XmlMdiEditor>(
				B3.AppKit.Application.Shared,
				this.mRibbon,
				this.mFormsHost
			);

			CommonViewModel.UpdateRecentFiles();
		}
	}
}
