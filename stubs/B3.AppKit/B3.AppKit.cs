// Stands in for the maker's application kits and the Ribbon for WPF library, which can't be had:
// only the members that the program calls.
namespace B3.CoreKit
{
	using System;
	using System.Globalization;

	public enum ReleaseStatus { Release, Beta, Private }

	public enum Brand { TorbeTraContributor }

	public static class Branding
	{
		public static Brand Name { get; set; }
	}

	public static class GlobalVariables
	{
		public static bool DisableDebugUI { get; set; }
		public static DateTime ApplicationReleaseDate { get; set; }
		public static ReleaseStatus ReleaseStatus { get; set; }
	}

	public static class Value
	{
		public static DateTime GetDateTimeValue(string text, DateTime fallback)
		{
			DateTime value;
			return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out value) ? value : fallback;
		}
	}

	public interface IUrl
	{
	}

	public class Url : IUrl
	{
		public Url(string text)
		{
			this.Text = text;
		}

		public string Text { get; private set; }
	}
}

namespace B3.AppKit
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Windows.Forms.Integration;
	using B3.CheckForUpdatesKit;
	using B3.CoreKit;
	using B3.LicensingKit;
	using B3.PluginEngineKit;
	using B3.RibbonKit;

	public abstract class Application
	{
		public static Application Shared { get; private set; }

		public abstract string AboutImageFile { get; }
		public abstract string RegistryRoot { get; }
		public abstract ReleaseStatus ReleaseStatus { get; }
		public abstract string SplashImageFile { get; }
		public abstract string Title { get; }
		public abstract string DefaultTheme { get; }
		public abstract bool WpfHosted { get; }

		public bool RunSplash { get; set; }
		public DateTime? ExpiresOn { get; set; }
		public Icon Icon { get; set; }
		public Url WizardIcon { get; set; }
		public Url HelpGuidesUrl { get; set; }
		public Url UserForumsUrl { get; set; }
		public Url DebugReportUrl { get; set; }
		public Url StartPageUrl { get; set; }
		public LicenseController LicenseController { get; set; }
		public CheckForUpdatesController CheckForUpdatesController { get; set; }
		public List<IPlugin> Plugins { get; set; }

		/// <summary>
		/// Makes this the shared application and sets it up, unless the build expired or the trial ended.
		/// </summary>
		public void StartUpShared()
		{
			if (this.ExpiresOn < DateTime.Now)
				throw new InvalidOperationException(this.Title + " expired on " + this.ExpiresOn.Value.ToShortDateString() + ".");
			Shared = this;
			this.InitShared();
			this.LicenseController.CheckTrial(this.RegistryRoot);
			this.RegisterFileExtensions();
		}

		protected abstract void RegisterFileExtensions();

		protected virtual void InitShared()
		{
			GlobalVariables.ReleaseStatus = this.ReleaseStatus;
		}

		public virtual void RunEditor(Editor editor, IUrl url)
		{
			editor.Show();
		}
	}

	public class Editor : UserControl
	{
	}

	public class ApplicationResources
	{
		public static ApplicationResources Shared { get; } = new ApplicationResources();

		public Icon GetSharedIcon(Type type, string name)
		{
			return new Icon(type, name);
		}
	}

	public class CustomRibbonWindow : Microsoft.Windows.Controls.Ribbon.RibbonWindow
	{
		public void Initialize<T>(Application application, Ribbon ribbon, WindowsFormsHost formsHost) where T : Editor, new()
		{
			if (application.RunSplash)
				new System.Windows.SplashScreen(application.SplashImageFile.Replace("resources:", "")).Show(true);
			this.Title = application.Title;
			T editor = new T();
			formsHost.Child = editor;
			application.RunEditor(editor, null);
		}
	}
}

namespace B3.LicensingKit
{
	using System;
	using System.Globalization;
	using B3.CoreKit;
	using Microsoft.Win32;

	public class LicenseController
	{
		public Url PublicKey { get; set; }
		public string ECommercePage { get; set; }
		public string ECommerceSubscriptionPage { get; set; }
		public Url WizardIcon { get; set; }
		public string RegisterBenefits { get; set; }
		public string TrialLimitations { get; set; }
		public string FreeReviewLimitations { get; set; }
		public int TrialLength { get; set; }
		public string KeyVersion { get; set; }
		public int TrialVersion { get; set; }
		public string WizardColorTheme { get; set; }
		public Url WizardThemePath { get; set; }

		/// <summary>
		/// Refuses a start from TrialLength days after the first one on. No key passes it.
		/// </summary>
		public void CheckTrial(string registryRoot)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\" + registryRoot + @"\Trial" + this.TrialVersion))
			{
				string started = key.GetValue("Started") as string;
				// The first start stores its date.
				if (started == null)
				{
					started = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
					key.SetValue("Started", started);
				}
				if (DateTime.Today >= DateTime.ParseExact(started, "yyyy-MM-dd", CultureInfo.InvariantCulture).AddDays(this.TrialLength))
					throw new InvalidOperationException("The " + this.TrialLength + "-day trial has ended.");
			}
		}
	}
}

namespace B3.CheckForUpdatesKit
{
	// The update server can't be had: nothing is checked.
	public class CheckForUpdatesController
	{
		public CheckForUpdatesController(string registryRoot)
		{
			this.RegistryRoot = registryRoot;
		}

		public string RegistryRoot { get; private set; }
	}
}

namespace B3.InstallXEditKit
{
	using B3.AppKit;
	using Microsoft.Win32;

	public static class XEditFileExtensions
	{
		public static void Install()
		{
			string program = Application.Shared.GetType().Assembly.Location;
			Registry.SetValue(@"HKEY_CURRENT_USER\Software\Classes\.xml", "", "App.XEdit");
			Registry.SetValue(@"HKEY_CURRENT_USER\Software\Classes\App.XEdit\shell\open\command", "", "\"" + program + "\" \"%1\"");
		}
	}
}

namespace B3.PluginEngineKit
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Reflection;

	public interface IPlugin
	{
		void Startup();
	}

	public class PluginEngine
	{
		/// <summary>
		/// Creates the IPlugin classes in the .dll files of the folder Plugins beside the program.
		/// </summary>
		public PluginEngine()
		{
			this.Plugins = new List<IPlugin>();
			string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins");
			if (!Directory.Exists(folder)) return;
			foreach (string file in Directory.GetFiles(folder, "*.dll"))
				foreach (Type type in Assembly.LoadFrom(file).GetExportedTypes())
					if (typeof(IPlugin).IsAssignableFrom(type) && !type.IsAbstract)
						this.Plugins.Add((IPlugin)Activator.CreateInstance(type));
		}

		public List<IPlugin> Plugins { get; private set; }

		// Each plugin in the folder counts as activated.
		public void StartupActivatedPlugins()
		{
			foreach (IPlugin plugin in this.Plugins)
				plugin.Startup();
		}
	}
}

namespace B3.RibbonKit
{
	public class Ribbon : System.Windows.Controls.Ribbon.Ribbon
	{
	}
}

namespace B3.XmlEditorApi
{
	// Anchors the resource Application.Icon.
	public class Resources
	{
	}
}

namespace Microsoft.Windows.Controls.Ribbon
{
	public class RibbonWindow : System.Windows.Controls.Ribbon.RibbonWindow
	{
	}
}
