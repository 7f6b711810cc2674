/*
 * Holds the services and factories needed by the linear-motor order-number search dialog, and
 * wires them into a strategy and a dialog controller for each axis. Create builds the strategy
 * first from the axis, the converter data provider factory, the config input builder factory and
 * globalization. It then hands that strategy to the dialog controller together with the
 * find-by-order-number, default-factors and image-id services. The converter data provider factory
 * is given to both objects. Every controller created here shares the same injected instances.
 */
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.LinearMotor.SS_FindLinearMotorByOrderNumber;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Backend.LinearMotor
{
    public class SearchLinearMotorOrderNumberDialogControllerFactory : ISearchLinearMotorOrderNumberDialogControllerFactory
    {
        public IServiceBase<FindLinearMotorByOrderNumberInput, FindLinearMotorByOrderNumberResult> FindLinearMotorByOrderNumber { get; }
        public IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult> GetDefaultFactorsForSimpleSelectionLinear { get; }
        public ISS_GetImageId GetImageId { get; }
        public IConverterDataProviderFactory ConverterDataProviderFactory { get; }
        public IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }
        public IConfigurationResultsProviderFactory ConfigurationResultsProviderFactory { get; }
        public ISizerGlobalization Globalization { get; }
        private ISizerLogger Logger { get; }

        public SearchLinearMotorOrderNumberDialogControllerFactory(
            IServiceBase<FindLinearMotorByOrderNumberInput, FindLinearMotorByOrderNumberResult> findLinearMotorByOrderNumber,
            IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult> getDefaultFactorsForSimpleSelectionLinear,
            ISS_GetImageId getImageId,
            IConverterDataProviderFactory converterDataProviderFactory,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IConfigurationResultsProviderFactory configurationResultsProviderFactory,
            ISizerGlobalization globalization,
            ISizerLogging logging)
        {
            FindLinearMotorByOrderNumber = findLinearMotorByOrderNumber;
            GetDefaultFactorsForSimpleSelectionLinear = getDefaultFactorsForSimpleSelectionLinear;
            GetImageId = getImageId;
            ConverterDataProviderFactory = converterDataProviderFactory;
            ConfigInputBuilderFactory = configInputBuilderFactory;
            ConfigurationResultsProviderFactory = configurationResultsProviderFactory;
            Globalization = globalization;
            // With a null logging argument Logger stays null, and that null is passed on to each
            // dialog controller.
            Logger = logging?.GetLogger("Controller");
        }

        public ISearchLinearMotorOrderNumberDialogController Create(IAxis axis)
        {
            // The strategy receives the globalization object itself, while the controller below
            // receives only the culture it returns.
            ISearchLinearMotorOrderNumberDialogControllerStrategy searchLinearMotorOrderNumberDialogControllerStrategy = new LinearMotorSearchOrderNumberDialogControllerStrategy(
                axis, 
                ConverterDataProviderFactory,
                ConfigInputBuilderFactory,
                Globalization);

            // GetCurrentCulture is called on each Create, so Globalization must not be null by the
            // time Create runs, whereas logging may be null.
            return new LinearMotorSearchOrderNumberDialogController(
                axis,
                searchLinearMotorOrderNumberDialogControllerStrategy,
                FindLinearMotorByOrderNumber,
                GetDefaultFactorsForSimpleSelectionLinear,
                GetImageId,
                ConverterDataProviderFactory,
                ConfigurationResultsProviderFactory,
                Globalization.GetCurrentCulture(),
                Logger);
        }
    }
}
