/*
 * Creates update-article controllers for a control unit. Each call builds a new
 * UpdateArticlesControllerStrategy without a motor, feeds it one article input built from a
 * control unit input builder for the current culture, and wraps it in a NewUpdateArticleController
 * with the shared update-articles service and logger. The injected services are held as get-only
 * properties and shared by all controllers this factory creates.
 */
namespace Desktop.CE.UI.Backend.ControlUnitControllers
{
    using Shared.CE.DomainServices.UpdateArticles;
    using Shared.CE.Infrastructure.Adapter.Interfaces;
    using Shared.CE.Infrastructure.Factories.Interfaces;
    using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
    using Shared.Common.DomainServices.Commons.UpdateArticle;
    using Shared.Common.Infrastructure.Globalization;

    using global::Siemens.Sizer.ConfigurationEngineInterface;
    using global::Siemens.Sizer.Logging.Interfaces;

    using Desktop.Common.UI.Backend.Controller.UpdateArticles;

    public class NewUpdateControlUnitArticleControllerFactory : INewUpdateControlUnitArticleControllerFactory
    {

        public ISS_UpdateArticles UpdateArticles { get; }
        public IConfigurator Configurator { get; }
        public IControlUnitConfigInputBuilderFactory ConfigInputBuilderFactory { get; }
        public ISizerGlobalization Globalization { get; }
        private ISizerLogger Logger { get; }

        public NewUpdateControlUnitArticleControllerFactory(ISS_UpdateArticles updateArticles, IConfigurator configurator, IControlUnitConfigInputBuilderFactory configInputBuilderFactory, ISizerGlobalization globalization, ISizerLogging logging)
        {
            UpdateArticles = updateArticles;
            Configurator = configurator;
            ConfigInputBuilderFactory = configInputBuilderFactory;
            Globalization = globalization;
            // The logger is null when no logging service is given, and that null is passed to
            // every controller.
            Logger = logging?.GetLogger("Controller");
        }

        public INewUpdateArticleController CreateForControlUnit(IControlUnitAdapter controlUnit, IConfigInputFromController inputFromController)
        {
            if (controlUnit is null)
            {
                // Thrown before any strategy or builder is created.
                throw new System.ArgumentNullException(nameof(controlUnit));
            }

            // creating controller strategy
            var updateArticlesControllerStrategy = new UpdateArticlesControllerStrategy(readOnlyMotor: null, controlUnit, Configurator);
            // The culture is read per call, so each controller uses the culture current when it is
            // created.
            var culture = Globalization.GetCurrentCulture();
            var cuInputBuilder = ConfigInputBuilderFactory.GetControlUnitInputBuilder(controlUnit.Id, inputFromController, culture);

            // A one-element collection: the control unit input is the only article input the
            // strategy gets.
            updateArticlesControllerStrategy.ConverterArticleInput = [new CreateUpdateableArticleInputForControlUnit(cuInputBuilder)];

            return new NewUpdateArticleController(UpdateArticles, updateArticlesControllerStrategy, Logger);
        }
    }
}
