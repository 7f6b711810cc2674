/*
 * Adapts the shared details-view controller to geared motors. It builds a
 * GetGearedMotorDetailsInput from the current axis, its flags and a chosen motor product id, and
 * exposes parts of the returned result to the view. Most view properties are read live from the
 * axis on every access, through its portfolio settings, load adapter or a fresh
 * ServiceInputReaderFromAdapter, and go null or false when the axis or result is missing.
 * SetMotorDataIdToShowDetails stores the product id and flags, then raises the base class's change
 * notification, so it must run before GetInputData can target a specific motor.
 */
namespace Desktop.Motor.UI.Backend.GearedMotor
{
    using System;
    using Desktop.Common.Infrastructure.Commons.Observer;
    using Desktop.Load.Infrastructure.Factories.Interfaces;
    using Desktop.Motor.Infrastructure.Adapter.Interfaces;
    using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
    using Desktop.Motor.UI.Backend.Common;
    using Shared.Axis.Infrastructure.Adapter.Interfaces;
    using Shared.Common.ApplicationServices.Commons;
    using Shared.Common.DomainModel.Commons;
    using Shared.Common.DomainModel.Commons.Enums;
    using Shared.Load.Infrastructure.Adapter.Interfaces;
    using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
    using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
    using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
    using Shared.Motor.DomainModel;
    using Shared.Motor.DomainModel.MechanicalBrake;
    using Shared.Motor.DomainModel.ProductData;
    using Shared.Motor.Infrastructure.Adapter.Interfaces;
    using Shared.Motor.Infrastructure.Interfaces.Factories;

    public class GearedDetailsControllerStrategy :
        AbstractDetailsViewControllerStrategy<
        GetGearedMotorDetailsInput,
        GetGearedMotorDetailsResult>
    {
        /// <summary>
        /// Product id whose details are requested; only SetMotorDataIdToShowDetails assigns it, and
        /// GetInputData forwards it.
        /// </summary>
        private MotorProductDataId _motorProductDataId;
        /// <summary>
        /// Starts as the axis's selected series id; SetMotorDataIdToShowDetails later overwrites
        /// it, storing -1 when it gets null.
        /// </summary>
        private int _freqConvSeriesId;

        public GearedDetailsControllerStrategy(
            IAxis axis,
            IChangeObserver changeObserver,
            bool useSelectedBaseTypeFromPersistence,
            bool considerOptions,
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IMechanicalSystemDataFactory mechanicalSystemDataFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
            : base(
                  axis,
                  changeObserver,
                  considerOptions,
                  configResultsProviderFactory)
        {
            _freqConvSeriesId = Axis.GetSelectedFreqConvSeriesId();
            UseSelectedBaseTypeFromPersistence = useSelectedBaseTypeFromPersistence;
            _considerOptions = considerOptions;
            GetDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;

            LoadDataProviderFactory = loadDataProviderFactory;
            MechanicalSystemDataFactory = mechanicalSystemDataFactory;
            AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        }

        /// <summary>
        /// Can change after construction, since SetMotorDataIdToShowDetails resets it together with
        /// the product id.
        /// </summary>
        private bool UseSelectedBaseTypeFromPersistence { get; set; }

        private ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }

        private IMechanicalSystemDataFactory MechanicalSystemDataFactory { get; }

        public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }

        private IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult>
            GetDefaultFactorsForSimpleSelection { get; }

        public override bool IsProductAvailableInDatabase =>
            Result?.ProductAvailableInDatabase ?? false;

        public override bool IsDataIdAvailableOnResult => Result?.DataId != null;

        /// <summary>
        /// If Axis is null the null-conditional skips the whole chain, so the result is null
        /// instead of an exception.
        /// </summary>
        public override AmbientConditionsMotor AmbientConditions => Axis?.GetPortfolioSettings().GetAmbientConditions4Motor();

        /// <summary>
        /// A new reader is built on every access, so the value always matches the axis's current
        /// motor; nothing is cached.
        /// </summary>
        public override GearedDimensioningSpecifications DimSpecs =>
            new ServiceInputReaderFromAdapter(Axis, Axis?.GetMotor()).ReadGearedDimensioningSpecifications();

        public override MotorSolution MotorSolution =>
            new ServiceInputReaderFromAdapter(Axis, Axis?.GetMotor()).ReadMotorPortfolioSettings().MotorSolution;

        public override bool IsPlanetaryGearbox =>
            Axis?.GetPortfolioSettings().GetGearBoxForPortfolio().MotorTypeIsPlanetaryDirectGearBoxMotor ?? false;

        public override bool ShowHydraInfo
        {
            get
            {
                // With no load type set this is always true. Otherwise it is true only if a load
                // group exists and has a load-characteristics load type; a missing group gives
                // false through the ?? fallback.
                return (!Axis.GetLoadAdapter().HasNoneLoadType())
                    ? Axis.GetLoadAdapter().GetLoadGroup()?.HasLoadCharacteristicsLoadType() ?? false
                    : true;
            }
        }

        public override bool IsConverterIntegrated =>
            new ServiceInputReaderFromAdapter(Axis, Axis?.GetMotor()).ReadMotorPortfolioSettings().IsConverterIntegrated;

        /// <summary>
        /// Both conditions must hold: motion profile and mechanics specified, and the mechanical
        /// system's torque not sinusoidal.
        /// </summary>
        public override bool IsMechanicsSpecifiedForMechanicalBrake =>
            Axis.GetLoadAdapter().AreMotionProfileAndMechanicsSpecified() && !IsTorqueSinusoidalForMechanics();

        /// <summary>
        /// The ?? true makes a missing result or DataId count as no selection. So only a non-null,
        /// non-empty base-type data id gives true.
        /// </summary>
        public override bool IsSolutionSelected => !(Result?.DataId?.IsBaseTypeDataIdNullOrEmpty() ?? true);

        public override bool IsMotionProfileAndMechanicsSpecified => Axis is not null && Axis.GetLoadAdapter().AreMotionProfileAndMechanicsSpecified();

        public override MotorCompleteDimensioningData CompleteDimensioningData => Result?.GearedMotorData?.MotorCompleteDimensioningData;

        public override GetGearedMotorDetailsInput GetInputData()
        {
            // A new factory is built on each call, so any change to the flags or the product id
            // takes effect on the next request.
            return new ServiceInputFactory(
                                        Axis,
                                        ReadOnlyMotor,
                                        _considerOptions,
                                        UseSelectedBaseTypeFromPersistence,
                                        ConfigResultsProviderFactory,
                                        LoadDataProviderFactory,
                                        AuxiliaryInterfacesFactory,
                                        GetDefaultFactorsForSimpleSelection).CreateGetGearedMotorDetailsInput(_motorProductDataId);
        }

        protected override GetGearedMotorDetailsResult CreateAlternativeResult()
        {
            // Keeps the identity fields of the current result and passes an empty string as the
            // last argument. With no current result, DataId and availability are null and
            // HasSuccessorProduct becomes false.
            return new GetGearedMotorDetailsResult(_result?.DataId, _result?.ProductAvailableInDatabase, _result?.HasSuccessorProduct ?? false, "");
        }

        public override void SetMotorDataIdToShowDetails(MotorProductDataId dataId, int? freqConvSeriesId, bool useSelectedBaseTypeFromPersistence, bool considerOptions)
        {
            // All four values are assigned before the notification below, so anything it triggers
            // sees the complete new selection through GetInputData.
            UseSelectedBaseTypeFromPersistence = useSelectedBaseTypeFromPersistence;
            _motorProductDataId = dataId;
            // A null series id is stored as -1. For example, passing null yields -1, while passing
            // 7 stores 7.
            _freqConvSeriesId = freqConvSeriesId ?? -1;
            _considerOptions = considerOptions;
            OnRelevantInputChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Walks five levels of the result; a null at any level, including the result itself,
        /// returns null.
        /// </summary>
        public override BrakingDetails ExtractBrakingDetailsFromResult(GetGearedMotorDetailsResult result) =>
            result?.GearedMotorData?.MotorCompleteDimensioningData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCheckResult?.BrakingDetails;

        private bool IsTorqueSinusoidalForMechanics()
        {
            // The id is null-propagated when Axis is null, and the factory decides for that id.
            var axisId = Axis?.Id;
            return MechanicalSystemDataFactory.IsTorqueSinusoidal(axisId);
        }
    }
}
