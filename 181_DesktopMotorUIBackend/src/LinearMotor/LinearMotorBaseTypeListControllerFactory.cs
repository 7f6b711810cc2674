/*
 * Builds one base-type list controller per axis from dependencies injected once into this factory.
 * Each Create first makes a new strategy factory from the find-motors service, the load and
 * converter provider factories, the axis data factory and the logging service. It then passes that
 * strategy factory and the remaining shared dependencies to a new
 * LinearMotorBaseTypeListController. The change observer and the converter data provider factory
 * are handed to both the strategy factory and the controller.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.LinearMotor.SS_FindSuitableLinearMotors;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Backend.LinearMotor
{
    public class LinearMotorBaseTypeListControllerFactory : ILinearMotorBaseTypeListControllerFactory
    {
        private IChangeObserver ChangeObserver { get; }
        public IServiceBase<FindSuitableLinearMotorsInput, FindSuitableLinearMotorsResult> FindSuitableLinearMotors { get; }
        public ILoadDataProviderForLinearMotorsFactory LoadProviderFactory { get; }
        public IConverterDataProviderFactory ConverterDataProviderFactory { get; }
        public IProductFilterControllerFactory ProductFilterControllerFactory { get; }
        public IControllerUpdateContextHandlerFactory ControllerUpdateContextHandlerFactory { get; }
        public IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult> GetDefaultFactorsForSimpleSelectionLinear { get; }
        public ILinearMotorBaseTypeListControllerStrategyFactory BaseTypeListControllerStrategyFactory { get; }
        public IStartConfigurationControllerStrategyFactory StartConfigurationControllerStrategyFactory { get; }
        public IConfigurationResultsProviderFactory ConfigurationResultsProviderFactory { get; }
        public IAxisDataForMotorFactory AxisDataFactory { get; }
        private ISizerLogging Logging { get; }

        /// <summary>
        /// Stores every dependency without null checks; the controller's constructor throws later
        /// if the product filter factory or the update context handler factory is null.
        /// </summary>
        public LinearMotorBaseTypeListControllerFactory(IChangeObserver changeObserver, IServiceBase<FindSuitableLinearMotorsInput, FindSuitableLinearMotorsResult> findSuitableLinearMotors, ILoadDataProviderForLinearMotorsFactory loadProviderFactory, IConverterDataProviderFactory converterDataProviderFactory, IProductFilterControllerFactory productFilterControllerFactory, IControllerUpdateContextHandlerFactory controllerUpdateContextHandlerFactory, IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult> getDefaultFactorsForSimpleSelectionLinear, ILinearMotorBaseTypeListControllerStrategyFactory baseTypeListControllerStrategyFactory, IStartConfigurationControllerStrategyFactory startConfigurationControllerStrategyFactory, IConfigurationResultsProviderFactory configurationResultsProviderFactory, IAxisDataForMotorFactory axisDataFactory, ISizerLogging logging)
        {
            ChangeObserver = changeObserver;
            FindSuitableLinearMotors = findSuitableLinearMotors;
            LoadProviderFactory = loadProviderFactory;
            ConverterDataProviderFactory = converterDataProviderFactory;
            ProductFilterControllerFactory = productFilterControllerFactory;
            ControllerUpdateContextHandlerFactory = controllerUpdateContextHandlerFactory;
            GetDefaultFactorsForSimpleSelectionLinear = getDefaultFactorsForSimpleSelectionLinear;
            BaseTypeListControllerStrategyFactory = baseTypeListControllerStrategyFactory;
            StartConfigurationControllerStrategyFactory = startConfigurationControllerStrategyFactory;
            ConfigurationResultsProviderFactory = configurationResultsProviderFactory;
            AxisDataFactory = axisDataFactory;
            Logging = logging;
        }

        /// <summary>
        /// Returns a new, uninitialized controller; the caller must call Initialize to attach its
        /// handlers and start its state machines. A new strategy factory is created on each call,
        /// so controllers for different axes share no strategy factory instance.
        /// </summary>
        public ILinearMotorBaseTypeListController Create(IAxis axis)
        {
            var baseTypeListControllerStrategyFactory = new LinearMotorBaseTypeListControllerStrategyFactory(ChangeObserver, LoadProviderFactory, ConverterDataProviderFactory, AxisDataFactory, FindSuitableLinearMotors, Logging);
            return new LinearMotorBaseTypeListController(axis, baseTypeListControllerStrategyFactory, StartConfigurationControllerStrategyFactory, ProductFilterControllerFactory, ControllerUpdateContextHandlerFactory, ConverterDataProviderFactory, GetDefaultFactorsForSimpleSelectionLinear, ConfigurationResultsProviderFactory, ChangeObserver);
        }
    }
}
