// The launcher that the bootstrapper starts from (written from BootstrapperBase's calls): edition types, start arguments, shell and message boxes.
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
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.MainUIModule
{
    public interface IAppLaunch
    {
        /// <summary>
        /// These properties hand over Type objects rather than instances, so creating the settings
        /// classes and the update service is left to whoever reads them.
        /// </summary>
        Type AppSettingsType { get; }

        Type AppSettingsBaseType { get; }

        Type AppSettingsExtensionType { get; }

        Type CustomAppSettingsType { get; }

        Type CustomUserSettingsType { get; }

        Type UpdateServiceType { get; }

        /// <summary>
        /// These are the raw start arguments as the launcher received them; the properties after
        /// them expose what the launcher took from its start, for the bootstrapper to read.
        /// </summary>
        string[] StartupArgs { get; }

        bool HasStartProject { get; }

        string StartProjectPath { get; }

        /// <summary>Null keeps the stored edition.</summary>
        string EditionName { get; }

        IEnumerable<string> SiemensIndustryConfigurationAppComponentArguments { get; }

        bool IsRunningInCa01 { get; }

        Ca01StartupData Ca01StartupData { get; }

        string MallServiceUrl { get; }

        string MallSessionId { get; }

        string MallCatalogMode { get; }

        string Language { get; }

        /// <summary>
        /// The loader is built from the assembly service, the configuration and the application
        /// mode that the caller passes in, so the launcher picks how plugin assemblies are found.
        /// </summary>
        IPluginAssembliesLoader GetPluginAssembliesLoader(IAppAssemblyService appAssemblyService, IConfiguration configuration, IApplicationMode applicationMode);

        /// <summary>
        /// It takes the same eight services as the ShellViewModel constructor, which passes them on
        /// to the project view model, and returns the shell as a DependencyObject.
        /// </summary>
        DependencyObject LaunchShell(IPopupService popupService, IDialogService dialogService, IKeyboardService keyboardService,
                                     IRuleEngineService ruleEngineService, IRulesEngine rulesEngine, IAppComponent appComponent,
                                     ICommercialService commercialService, ICustomerSupportService customerSupportService);

        void Shutdown();

        void ShowWarningMessageBox(string message, string title);

        /// <summary>
        /// The caller branches on the returned bool after the user has seen the message under the
        /// given title.
        /// </summary>
        bool RequestUpdatePermission(string message, string title);
    }
}
