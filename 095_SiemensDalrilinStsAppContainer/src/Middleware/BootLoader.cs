/*
 * Prepares and starts the STS engine for the container. The constructor builds the engine's
 * dependency set once from the language and the metric system. Each StartApplication call then
 * creates a new engine over that same dependency set and wraps it in an EngineAdapter. The
 * dependencies fix the Win32 start-up platform and the version string, and plug in the container's
 * local services.
 */
using Siemens.Dalrilin.Sts.AppContainer.ExternalDependenciesForEngine;
using STS_3RW.Model.Application;
using STS_3RW.Presenter.Interface;
using STS_3RW.ViewAbstraction;

namespace Siemens.Dalrilin.Sts.AppContainer.Middleware
{
    public class BootLoader
    {
        private readonly global::Sts.Engine.StsEngineDependencies engineDependencies;

        public BootLoader(string language = "en", string metricSystem = "SI")
        {
            engineDependencies = ExternalDependenciesBuilder(language, metricSystem);
        }

        /// <summary>
        /// Each call creates a separate engine, but all such engines share the same dependency
        /// objects, including one setting storage.
        /// </summary>
        public EngineAdapter StartApplication()
        {
            return new EngineAdapter(new global::Sts.Engine.StsEngine(engineDependencies, true));
        }

        /// <summary>
        /// The language and the metric system reach the engine only through the setting storage
        /// created here.
        /// </summary>
        private global::Sts.Engine.StsEngineDependencies ExternalDependenciesBuilder(string language, string metricSystem)
        {
            return new global::Sts.Engine.StsEngineDependencies
            {
                ApplicationPlatform = StsApplicationPlatform.StartUpWin32,
                ApplicationVersion = "5.0",
                SettingStorage = new WinApplicationSettingStorage(language, metricSystem),
                OrderService = new OrderSoftStarterService(),
                ReportHandler = new WinReportHandler(),
                HelpService = new ShowHelpService(),
                TemplateReadingService = new TemplateReadingService(),
                FileDialogService = new FileDialogService()
            };
        }
    }
}
