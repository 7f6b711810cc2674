using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainServices.Common.UpdateArticles;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;

namespace Desktop.Converter.UI.Backend.Common.Controllers
{
    /// <summary>
    /// Builds one update-article controller per drive component; every overload shares the same
    /// strategy type and differs only in the config input builder it wires in.
    /// </summary>
    public class NewUpdateConverterArticleControllerFactory : INewUpdateConverterArticleControllerFactory
    {
        public ISS_UpdateArticles UpdateArticles { get; }
        public IConfigurator Configurator { get; }
        public IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }
        public ILineModuleConfigInputBuilderFactory LineModuleConfigInputBuilderFactory { get; }
        public ISizerGlobalization Globalization { get; }
        /// <summary>
        /// Stays null when no logging service is supplied, and the controllers are then built
        /// without a logger.
        /// </summary>
        private ISizerLogger? Logger { get; }

        public NewUpdateConverterArticleControllerFactory(ISS_UpdateArticles updateArticles, IConfigurator configurator, IConfigInputBuilderFactory configInputBuilderFactory, ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory, ISizerGlobalization globalization, ISizerLogging? logging)
        {
            UpdateArticles = updateArticles;
            Configurator = configurator;
            ConfigInputBuilderFactory = configInputBuilderFactory;
            LineModuleConfigInputBuilderFactory = lineModuleConfigInputBuilderFactory;
            Globalization = globalization;
            // All controllers created here share this one "Controller" logger.
            Logger = logging?.GetLogger("Controller");
        }

        /// <summary>
        /// Beim Erstellen des Update Articles Controllers wird kein Δ Update gemacht, beim ersten Lauf muss also ein Update verpflichtend gemacht werden.
        /// </summary>
        public INewUpdateArticleController CreateForFreqConv(IReadOnlyAxis axis, IConfigInputFromController inputFromController)
            => CreateForFreqConv(axis, inputFromController, null);

        /// <summary>
        /// Beim Erstellen des Update Articles Controllers wird kein Δ Update gemacht, beim ersten Lauf muss also ein Update verpflichtend gemacht werden.
        /// </summary>
        public INewUpdateArticleController CreateForFreqConv(IReadOnlyAxis axis, IConfigInputFromController inputFromController, IOrderNumbers? orderNumbers)
        {
            // Checked first because the axis supplies the motor, the converter and the Id used for
            // the input builder.
            if (axis is null)
            {
                throw new ArgumentNullException(nameof(axis));
            }

            var controllerStrategy = new UpdateArticlesControllerStrategy(axis.GetMotor(), axis.GetConverter(), Configurator);
            // Without order numbers the builder starts from the current state; with them it is
            // seeded from the given numbers. Both use the current UI culture.
            var converterInputBuilder = orderNumbers is null
                ? ConfigInputBuilderFactory.GetFreqConvInputBuilder(axis.Id, inputFromController, Globalization.GetCurrentCulture())
                : ConfigInputBuilderFactory.GetFreqConvInputBuilder(axis.Id, orderNumbers, inputFromController, Globalization.GetCurrentCulture());
            // Exactly one converter article input is set; the strategy replaces any earlier list
            // rather than appending.
            controllerStrategy.ConverterArticleInput = [new CreateUpdateableArticleInputForConverter(converterInputBuilder)];
            var controller = new NewUpdateArticleController(UpdateArticles, controllerStrategy, Logger);
            return controller;
        }

        /// <summary>
        /// Beim Erstellen des Update Articles Controllers wird kein Δ Update gemacht, beim ersten Lauf muss also ein Update verpflichtend gemacht werden.
        /// </summary>
        public INewUpdateArticleController CreateForMotorModule(IReadOnlyAxis axis, IConfigInputFromController inputFromController)
            => CreateForMotorModule(axis, inputFromController, null);

        /// <summary>
        /// Beim Erstellen des Update Articles Controllers wird kein Δ Update gemacht, beim ersten Lauf muss also ein Update verpflichtend gemacht werden.
        /// </summary>
        public INewUpdateArticleController CreateForMotorModule(IReadOnlyAxis axis, IConfigInputFromController inputFromController, IOrderNumbers? orderNumbers)
        {
            // Same order as for frequency converters: guard, strategy from motor and converter,
            // then the motor module input builder.
            if (axis is null)
            {
                throw new ArgumentNullException(nameof(axis));
            }

            var controllerStrategy = new UpdateArticlesControllerStrategy(axis.GetMotor(), axis.GetConverter(), Configurator);
            var converterInputBuilder = orderNumbers is null
                ? ConfigInputBuilderFactory.GetMotorModuleInputBuilder(axis.Id, inputFromController, Globalization.GetCurrentCulture())
                : ConfigInputBuilderFactory.GetMotorModuleInputBuilder(axis.Id, orderNumbers, inputFromController, Globalization.GetCurrentCulture());
            controllerStrategy.ConverterArticleInput = [new CreateUpdateableArticleInputForConverter(converterInputBuilder)];
            var controller = new NewUpdateArticleController(UpdateArticles, controllerStrategy, Logger);
            return controller;
        }

        /// <summary>
        /// Beim Erstellen des Update Articles Controllers wird kein Δ Update gemacht, beim ersten Lauf muss also ein Update verpflichtend gemacht werden.
        /// </summary>
        public INewUpdateArticleController CreateForLineModule(ILineModule lineModule, IConfigInputFromController inputFromController)
            => CreateForLineModule(lineModule, inputFromController, null);

        /// <summary>
        /// Beim Erstellen des Update Articles Controllers wird kein Δ Update gemacht, beim ersten Lauf muss also ein Update verpflichtend gemacht werden.
        /// </summary>
        public INewUpdateArticleController CreateForLineModule(ILineModule lineModule, IConfigInputFromController inputFromController, IOrderNumbers? orderNumbers)
        {
            // A line module has no axis, so it is checked instead and supplies its own Id.
            if (lineModule is null)
            {
                throw new ArgumentNullException(nameof(lineModule));
            }

            // The motor is null here because a line module is not tied to a motor.
            var controllerStrategy = new UpdateArticlesControllerStrategy(null, lineModule, Configurator);
            // Typed explicitly so both branches of the conditional share the builder interface.
            IConfigInputBuilder converterInputBuilder = orderNumbers is null
                ? LineModuleConfigInputBuilderFactory.GetLineModuleInputBuilder(lineModule.Id, inputFromController, Globalization.GetCurrentCulture())
                : LineModuleConfigInputBuilderFactory.GetLineModuleInputBuilder(lineModule.Id, orderNumbers, inputFromController, Globalization.GetCurrentCulture());
            controllerStrategy.ConverterArticleInput = [new CreateUpdateableArticleInputForConverter(converterInputBuilder)];
            var controller = new NewUpdateArticleController(UpdateArticles, controllerStrategy, Logger);
            return controller;
        }
    }
}
