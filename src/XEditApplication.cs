/*
 * Configures the editor application. Property overrides fix its branding, images, theme and
 * registry root, and InitShared sets up licensing, update checks and help links. Title, expiry and
 * trial length depend on the ReleaseStatus override, which here returns Release. The bug-report
 * and start-page links instead follow GlobalVariables.ReleaseStatus. After the base class runs an
 * editor, plugins are created and activated.
 */
namespace App.XEdit
{
	using System;
	using System.Text;
	using System.Windows.Forms.Integration;
	using B3.AppKit;
	using B3.CheckForUpdatesKit;
	using B3.CoreKit;
	using B3.InstallXEditKit;
	using B3.LicensingKit;
	using B3.PluginEngineKit;
	using B3.RibbonKit;

	public class XEditApplication : Application
	{
		public override string AboutImageFile
		{
			get { return "resources:Images/About.png"; }
		}

		public override string RegistryRoot
		{
			get { return "Contributor"; }
		}

		public override ReleaseStatus ReleaseStatus
		{
			get { return ReleaseStatus.Release; }
		}

		public override string SplashImageFile
		{
			get { return "resources:Images/Splash.png"; }
		}

		public override string Title
		{
			get
			{
				// Release builds, or any build with the debug UI disabled, get the plain title.
				// Private adds an early-experience suffix, and any other status a beta suffix.
				if (this.ReleaseStatus == B3.CoreKit.ReleaseStatus.Release || GlobalVariables.DisableDebugUI) return "TorbeTra Contributor V5";
				else if (this.ReleaseStatus == B3.CoreKit.ReleaseStatus.Private) return "TorbeTra Contributor V5 (Early Experience)";
				else return "TorbeTra Contributor V5 (Beta)";
			}
		}
		public override string DefaultTheme
		{
			get { return "Silver"; }
		}


		public override bool WpfHosted { get { return true; } }

		public XEditApplication()
			: base()
		{
			this.RunSplash = true;

			Branding.Name = Brand.TorbeTraContributor;

			// Only non-release builds get an expiry date, parsed from text with DateTime.MinValue
			// passed as the default.
			if (this.ReleaseStatus != B3.CoreKit.ReleaseStatus.Release)
				this.ExpiresOn = Value.GetDateTimeValue("March 15, 2013", DateTime.MinValue);

			this.Icon = ApplicationResources.Shared.GetSharedIcon(typeof(B3.XmlEditorApi.Resources), "Application.Icon");
		}

		protected override void RegisterFileExtensions()
		{
			XEditFileExtensions.Install();
		}

		protected override void InitShared()
		{
			// Base initialisation runs first, so the settings below are applied on top of it.
			base.InitShared();

			GlobalVariables.ApplicationReleaseDate = Value.GetDateTimeValue("January 4, 2013", DateTime.MinValue);

			this.WizardIcon = new Url("resources:Images/ContributorWizard.ico");

			Url serialNumberPublicKey = new Url("resources:Activation/Public.xml");

			// A new license controller is created on each call, and its serial-number public key
			// is loaded from an embedded resource.
			this.LicenseController = new LicenseController();
			this.LicenseController.PublicKey = serialNumberPublicKey;
			this.LicenseController.ECommercePage = "https://www.vendor.example/store/addskutocart.aspx?sku=PCODNEN";
			this.LicenseController.ECommerceSubscriptionPage = "https://www.vendor.example/store/addskutocart.aspx?sku=RCODNEN";
			this.LicenseController.WizardIcon = this.WizardIcon;

			// The blank AppendLine calls insert empty lines, so the benefit text reads as a
			// heading, a gap, then a bullet item.
			StringBuilder registerBenefits = new StringBuilder();
			registerBenefits.AppendLine("Until you register your copy of TorbeTra Contributor, you will be unable to take advantage of the following:");
			registerBenefits.AppendLine("");
			registerBenefits.AppendLine("- Receiving important notifications about product upgrades");
			registerBenefits.AppendLine("");
			LicenseController.RegisterBenefits = registerBenefits.ToString();

			StringBuilder trialLimits = new StringBuilder();
			trialLimits.AppendLine("In trial mode, text in generated XPS and PDF output will be scrambled.");
			LicenseController.TrialLimitations = trialLimits.ToString();

			StringBuilder freeReviewLimits = new StringBuilder();
			freeReviewLimits.AppendLine("In the free review mode you will only have the ability to annotate topic files.");
			LicenseController.FreeReviewLimitations = freeReviewLimits.ToString();

			// Trial length is 40 for non-release builds and 30 for release builds.
			if (this.ReleaseStatus != B3.CoreKit.ReleaseStatus.Release)
			{
				this.LicenseController.TrialLength = 40;
			}
			else
			{
				this.LicenseController.TrialLength = 30;
			}
			
			this.LicenseController.KeyVersion = "5";
			this.LicenseController.TrialVersion = 13;

			// The update checker is keyed by the same registry root that the RegistryRoot override
			// returns.
			this.CheckForUpdatesController = new CheckForUpdatesController(this.RegistryRoot);

			this.HelpGuidesUrl = new Url("resources:Contributor.mchelpf/Content/PDF_Guides/PDF_Guides.htm");
			this.UserForumsUrl = new Url("http://forums.vendor.example/");

			// This checks the global release status rather than this class's ReleaseStatus
			// override, so the two can disagree.
			if (B3.CoreKit.GlobalVariables.ReleaseStatus != B3.CoreKit.ReleaseStatus.Release)
			{
				this.DebugReportUrl = new Url("http://www.vendor.example/bugs/submit.aspx?p=Contributor&v=5.0%20Beta");
				this.StartPageUrl = new Url("http://register.vendor.example/StartPage/Contributor/Beta_5.0/TorbeTraContributor.xml");
			}
			else
			{
				this.DebugReportUrl = new Url("http://www.vendor.example/bugs/submit.aspx?p=Contributor&v=5.x");
				this.StartPageUrl = new Url("http://register.vendor.example/StartPage/Contributor/RTM_5.0/TorbeTraContributor.xml");
			}

			// The wizard colour is an ARGB hex string, fully opaque because of the leading FF.
			this.LicenseController.WizardColorTheme = "#FFbfd62f";
			this.LicenseController.WizardThemePath = new Url("resources:LicenseUI/");
		}

		public override void RunEditor(Editor editor, IUrl url)
		{
			// The base class runs the editor first. Plugins are then built, exposed through the
			// Plugins property, and only those already activated are started.
			base.RunEditor(editor, url);

			var pluginEngine = new PluginEngine();
			this.Plugins = pluginEngine.Plugins;
			pluginEngine.StartupActivatedPlugins();
		}
	}
}
