#region

using System;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;

#endregion

namespace Desktop.Motor.UI.Backend
{
    /// <summary>
    ///     Version specific Selected Base Type logic.
    /// </summary>
    public class SelectedBaseTypeControllerStrategy : AbstractSelectedBaseTypeControllerStrategy<
        GetMotorDetailsInput, GetMotorDetailsResult>
    {
        private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;

        /// <summary>
        /// Initializes a new instance of the SelectedBaseTypeControllerStrategy class.
        /// </summary>
        /// <param name="axis"> The axis. </param>
        /// <param name="changeObserver"> The change observer. </param>
        /// <param name="loadDataProviderFactory">  For creating the load data. </param>
        /// <param name="configResultsProviderFactory">For creating configResultsProvider</param>
        /// <param name="auxiliaryInterfacesFactory"> for creating the AxisDataProvider and the ConverterDataProvider </param>
        public SelectedBaseTypeControllerStrategy(IAxis axis, IChangeObserver changeObserver,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
            : base(axis, changeObserver, configResultsProviderFactory)
        {
            _loadDataProviderFactory = loadDataProviderFactory;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        }

        /// <summary>
        ///     Indicates whether the product is available on database.
        /// </summary>
        public override bool IsProductAvailableInDatabase
        {
            // A missing result is treated as not available rather than raising.
            get { return Result?.ProductAvailableInDatabase ?? false; }
        }

        /// <summary>
        ///     Indicates whether the DataId of the product is available on result.
        /// </summary>
        public override bool IsDataIdAvailableOnResult
        {
            get
            {
                // Only the presence of a DataId is checked, not whether it resolves to a product.
                return Result?.DataId != null;
            }
        }

        /// <summary>
        ///     Gets the input data.
        /// </summary>
        /// <returns>A GetMotorDetailsInput.</returns>
        public override GetMotorDetailsInput GetInputData()
        {
            // A new factory is built per call so the input always reflects the current axis and
            // motor.
            ServiceInputFactory factory = new ServiceInputFactory(
                Axis, ReadOnlyMotor, true, true, ConfigResultsProviderFactory, _loadDataProviderFactory, _auxiliaryInterfacesFactory);
            return factory.CreateGetMotorDetailsInput();
        }

        /// <summary>
        /// Returns a result built from the current one and the selected base type, so we avoid nulls and null exceptions
        /// </summary>
        /// <returns>The alternative result</returns>
        protected override GetMotorDetailsResult CreateAlternativeResult()
        {
            // DataId and all detail data come from the current result, while order number and
            // product family come from the selected base type, so the two can describe different
            // states if the selection has changed.
            GetMotorDetailsResult alternativeResult = new GetMotorDetailsResult(
                _result.DataId,
                ReadOnlyMotor.GetSelectedBaseTypeOrderNumber(),
                ReadOnlyMotor.GetSelectedBaseTypeProductFamily(),
                _result.MotorVoltageData,
                _result.CatalogData,
                _result.CompleteDimensioningData,
                _result.IsSpeedLimitedDueToVectorControl,
                _result.IsOperationalDataAvailable,
                _result.HasSuccessorProduct,
                _result.ProductAvailableInDatabase,
                _result.ConfigurationChanges,
                _result.LoadDistributionMotorSidesMatch,
                _result.LoadDistributionType,
                _result.IntegratedComponentsData,
                _result.MotorRegenerativePowers);
            return alternativeResult;
        }
    }
}
