/*
 * Tests start XEditApplication through StartUpShared and check what it leaves in
 * Application.Shared and in the current user's registry: the title, the 30-day trial and its
 * stored start date, the .xml file association, the started plugins and the order of recent files.
 * The constructor clears the Started value under Trial13, so each test begins as a first start,
 * and Dispose puts the earlier value back and removes RecentFiles.
 */
namespace App.XEdit.Tests
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Linq;
	using System.Resources;
	using B3.AppKit;
	using B3.CoreKit;
	using B3.PluginEngineKit;
	using B3.XmlMdiEditorKit;
	using Microsoft.Win32;
	using Xunit;

	// One class, so that the tests, which share Application.Shared and the registry, run one at a
	// time. Each begins before the trial's first start and puts the registry back after.
	public class XEditApplicationTests : IDisposable
	{
		private const string Contributor = @"HKEY_CURRENT_USER\Software\Contributor\";
		/// <summary>
		/// Field initializers run before the constructor body, so this captures the value from
		/// before SetStarted(null) clears it. If there was none, Dispose deletes the value again
		/// instead of writing it.
		/// </summary>
		private readonly object started = Registry.GetValue(Contributor + "Trial13", "Started", null);

		public XEditApplicationTests()
		{
			SetStarted(null);
		}

		public void Dispose()
		{
			SetStarted(this.started);
			// The false argument keeps this from throwing when a test never created RecentFiles.
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\Contributor\RecentFiles", false);
		}

		private static void SetStarted(object value)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Contributor\Trial13"))
			{
				if (value == null) key.DeleteValue("Started", false);
				else key.SetValue("Started", value);
			}
		}

		[Fact]
		public void BuildHoldsMainWindowAndSplash()
		{
			// Each entry key in the WPF build's g.resources stream is a resource path, so the
			// compiled main window and the splash image are found by name.
			ResourceReader reader = new ResourceReader(typeof(XEditApplication).Assembly.GetManifestResourceStream("XEdit.g.resources"));
			string[] names = reader.Cast<DictionaryEntry>().Select(entry => (string)entry.Key).ToArray();
			Assert.Contains("mainwindow.baml", names);
			Assert.Contains("images/splash.png", names);
		}

		[Fact]
		public void FirstStartSetsUpSharedApplication()
		{
			XEditApplication application = new XEditApplication();
			application.StartUpShared();

			Assert.Same(application, Application.Shared);
			Assert.Equal("TorbeTra Contributor V5", application.Title);
			Assert.Equal(30, application.LicenseController.TrialLength);
			Assert.Contains("RTM_5.0", application.StartPageUrl.Text);
			// No Started value existed, so CheckTrial stored today's date in the yyyy-MM-dd form.
			Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), Registry.GetValue(Contributor + "Trial13", "Started", null));
		}

		[Fact]
		public void TrialEndsAfterThirtyDays()
		{
			// With a 30-day trial, a start 29 days ago ends the trial tomorrow, so Today >= end is
			// false and the start passes. A start 30 days ago ends it today, and Today >= today
			// throws.
			SetStarted(DateTime.Today.AddDays(-29).ToString("yyyy-MM-dd"));
			new XEditApplication().StartUpShared();

			SetStarted(DateTime.Today.AddDays(-30).ToString("yyyy-MM-dd"));
			Assert.Contains("trial has ended", Assert.Throws<InvalidOperationException>(() => new XEditApplication().StartUpShared()).Message);
		}

		[Fact]
		public void BetaBuildHasExpired()
		{
			BetaApplication beta = new BetaApplication();

			Assert.Equal("TorbeTra Contributor V5 (Beta)", beta.Title);
			// BetaApplication changes only ReleaseStatus, yet the title and the expiry date are
			// expected to follow from it. StartUpShared throws on the past expiry before it sets
			// Shared or reaches the trial check.
			Assert.Equal(new DateTime(2013, 3, 15), beta.ExpiresOn);
			Assert.Contains("expired", Assert.Throws<InvalidOperationException>(() => beta.StartUpShared()).Message);
		}

		[Fact]
		public void StartRegistersXmlFiles()
		{
			new XEditApplication().StartUpShared();

			Assert.Equal("App.XEdit", Registry.GetValue(@"HKEY_CURRENT_USER\Software\Classes\.xml", "", null));
			Assert.Equal("\"" + typeof(XEditApplication).Assembly.Location + "\" \"%1\"", Registry.GetValue(@"HKEY_CURRENT_USER\Software\Classes\App.XEdit\shell\open\command", "", null));
		}

		[Fact]
		public void RunEditorShowsEditorThenStartsPlugins()
		{
			// This assembly, dropped into Plugins, brings TestPlugin.
			string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins");
			Directory.CreateDirectory(folder);
			// PluginEngine loads each .dll in Plugins and creates every exported, non-abstract
			// IPlugin type, so this copy supplies exactly one TestPlugin.
			File.Copy(typeof(TestPlugin).Assembly.Location, Path.Combine(folder, "TestPlugin.dll"), true);
			new XEditApplication().StartUpShared();
			XmlMdiEditor editor = new XmlMdiEditor();
			editor.Hide();
			Application.Shared.RunEditor(editor, null);
			Directory.Delete(folder, true);

			Assert.True(editor.Visible);
			Assert.True(((TestPlugin)Assert.Single(Application.Shared.Plugins)).Started);
		}

		[Fact]
		public void RecentFilesComeInNameOrder()
		{
			// File2 is written before File1, so the expected a.xml, b.xml order can only come from
			// the ordinal sort of the value names, not from the order of the writes.
			Registry.SetValue(Contributor + "RecentFiles", "File2", "b.xml");
			Registry.SetValue(Contributor + "RecentFiles", "File1", "a.xml");
			new XEditApplication().StartUpShared();
			CommonViewModel.UpdateRecentFiles();

			Assert.Equal(new[] { "a.xml", "b.xml" }, CommonViewModel.RecentFiles);
		}

		private class BetaApplication : XEditApplication
		{
			public override ReleaseStatus ReleaseStatus { get { return ReleaseStatus.Beta; } }
		}

		/// <summary>
		/// TestPlugin must stay public, nested in a public class, so that GetExportedTypes returns
		/// it.
		/// </summary>
		public class TestPlugin : IPlugin
		{
			public bool Started { get; private set; }

			public void Startup()
			{
				this.Started = true;
			}
		}
	}
}
