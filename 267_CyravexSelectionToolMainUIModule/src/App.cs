// The selection tool's start (the tree held none): Main takes the single-instance mutex, hooks the assembly resolver and runs the bootstrapper with this launcher.
using System.Globalization;
using System.Windows;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.App;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Platform.Siemens.Mall;
using Cyravex.SelectionTool.Platform.Siemens.Update;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.MainUIModule
{
    public class App : Application, IAppLaunch
    {
        private const string EditionParameter = "-Edition:";
        private const string Ca01CartPathParameter = "-Ca01CartPath";
        private const string LanguageParameter = "-Language";

        public App(string[] startupArgs)
        {
            StartupArgs = startupArgs ?? [];
            // A start argument that is no switch is the project to open (a double-clicked project file).
            StartProjectPath = StartupArgs.FirstOrDefault(argument => !argument.StartsWith('-'));
            EditionName = StartupArgs.FirstOrDefault(argument => argument.StartsWith(EditionParameter))?.Substring(EditionParameter.Length);
            IsRunningInCa01 = StartupArgs.Any(argument => argument.StartsWith(Ca01CartPathParameter));
            Ca01StartupData = new Ca01StartupData(StartupArgs);
            Language = Ca01StartupData.Language ?? CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }

        [STAThread]
        public static int Main(string[] args)
        {
            // A second start hands over to the running instance, which brings its window to the front.
            if (!SingleInstance.Start())
            {
                SingleInstance.ShowFirstInstance();
                return 0;
            }

            try
            {
                AppDomain.CurrentDomain.AssemblyResolve += new AssemblyResolver().ResolveAssembly;
                return new App(args).Run();
            }
            finally
            {
                SingleInstance.Stop();
            }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // The licence prompt and the restore dialog open before the shell is the main window's only job.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            new UiBootstrapper(this).Run();
            ShutdownMode = ShutdownMode.OnMainWindowClose;
        }

        public Type AppSettingsType => typeof(AppSettings);

        public Type AppSettingsBaseType => typeof(AppSettings);

        public Type AppSettingsExtensionType => typeof(AppSettings);

        public Type CustomAppSettingsType => typeof(CustomAppSettings);

        public Type CustomUserSettingsType => typeof(CustomUserSettings);

        public Type UpdateServiceType => typeof(UpdateService);

        public string[] StartupArgs { get; }

        public bool HasStartProject => StartProjectPath != null;

        public string StartProjectPath { get; }

        public string EditionName { get; }

        public IEnumerable<string> SiemensIndustryConfigurationAppComponentArguments => StartupArgs;

        public bool IsRunningInCa01 { get; }

        public Ca01StartupData Ca01StartupData { get; }

        // The desktop start comes from no mall session: empty address, session and catalog mode.
        public string MallServiceUrl => string.Empty;

        public string MallSessionId => string.Empty;

        public string MallCatalogMode => string.Empty;

        public string Language { get; }

        public IPluginAssembliesLoader GetPluginAssembliesLoader(IAppAssemblyService appAssemblyService, IConfiguration configuration, IApplicationMode applicationMode) =>
            new PluginAssembliesLoader(appAssemblyService, configuration, applicationMode, false);

        /// <summary>The shell is shown at once: the licence prompt and the other start popups open in its presenter.</summary>
        public DependencyObject LaunchShell(IPopupService popupService, IDialogService dialogService, IKeyboardService keyboardService,
                                            IRuleEngineService ruleEngineService, IRulesEngine rulesEngine, IAppComponent appComponent,
                                            ICommercialService commercialService, ICustomerSupportService customerSupportService)
        {
            var shell = new Shell(popupService, dialogService, keyboardService, ruleEngineService, rulesEngine, appComponent, commercialService, customerSupportService);
            MainWindow = shell;
            shell.Show();
            return shell;
        }

        void IAppLaunch.Shutdown() => Shutdown();

        public void ShowWarningMessageBox(string message, string title) =>
            MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Warning);

        public bool RequestUpdatePermission(string message, string title) =>
            MessageBox.Show(message, title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
    }
}
