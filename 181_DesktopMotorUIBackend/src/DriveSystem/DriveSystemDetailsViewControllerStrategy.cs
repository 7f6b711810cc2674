/*
 * Holds the state behind a drive-system details view. It turns that state into input for the
 * details service and derives view flags from the axis and from the last result. GetInputData
 * builds a fresh GetDriveSystemDetailsInputFactory from the axis, the read-only motor and the
 * injected factories, and passes it the motor product data id held here.
 * SetMotorDataIdToShowDetails replaces that id and two flags, then raises OnRelevantInputChanged
 * so new details are requested. Axis events are subscribed through the change observer, but
 * HandleAxisChanges reacts only to drive-system and load creation or removal. Flags read from
 * Result fall back to false or null while no result exists.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.DomainServices;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend.DriveSystem;

/// <summary><seealso cref="Desktop.Motor.UI.Backend"/></summary>
/// <summary><seealso cref="Desktop.Motor.UI.Backend.DriveSystem"/></summary>
public class DriveSystemDetailsViewControllerStrategy :
    AbstractDetailsViewControllerStrategy<
        GetDriveSystemDetailsInput,
        GetDriveSystemDetailsResult>
{
    /// <summary>
    /// Id of the motor whose details are shown; null until SetMotorDataIdToShowDetails sets it, and
    /// passed as it stands to both the input factory and CreateAlternativeResult.
    /// </summary>
    private MotorProductDataId? _motorProductDataId;
    private readonly CultureInfo _cultureInfo;
    /// <summary>
    /// Not readonly because SetMotorDataIdToShowDetails overwrites the constructor value;
    /// GetInputData reads whatever value is current at each call.
    /// </summary>
    private bool _useSelectedBaseTypeFromPersistance;
    private readonly IDriveSystemBrakingResistorFactory _brakingResistorFactory;
    private readonly IConverterDataProviderForDriveSystemFactory _converterDataProviderForDriveSystemFactory;

    /// <summary>
    /// Only handed on to GetDriveSystemDetailsInputFactory; this class never calls the service
    /// itself.
    /// </summary>
    private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput,
            GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult>
        _getDefaultFactorsForSimpleSelection;

    private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
    private readonly IAxisDataForMotorFactory _axisDataForMotorFactory;

    /// <summary>
    /// Used only for the sinusoidal-torque check that gates both mechanical-brake flags.
    /// </summary>
    private readonly IMechanicalSystemDataFactory _mechanicalSystemDataFactory;

    /// <summary>
    /// Ids registered with the change observer in RegisterForAxisEvents; HandleAxisChanges checks
    /// only DriveSystemCreatedOrRemoved and LoadCreatedOrRemoved, and the other ids in this set get
    /// no explicit handling here.
    /// </summary>
    private readonly HashSet<int> _axisNotifications = new()
    {
        (int)AxisNotifications.DriveSystemCreatedOrRemoved,
        (int)AxisNotifications.LoadCreatedOrRemoved,
        (int)AxisNotifications.GearConfigurationInvalid,
        (int)AxisNotifications.GearDirectionInvalid, 
        60600,
        60601,
        60602,
        60603,
        60604,
        60605,
        60606,
        60607
    };    
    
    /// <summary>
    /// considerOptions and configResultsProviderFactory go to the base class; the remaining
    /// arguments are stored here for GetInputData and the flag properties.
    /// </summary>
    public DriveSystemDetailsViewControllerStrategy(
        IAxis axis, 
        IChangeObserver changeObserver,
        bool useSelectedBaseTypeFromPersistance, 
        bool considerOptions,
        IServiceBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput, GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult> getDefaultFactorsForSimpleSelection, 
        CultureInfo cultureInfo,
        IDriveSystemBrakingResistorFactory brakingResistorFactory, 
        IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory,
        IConfigurationResultsProviderFactory configResultsProviderFactory, 
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        IAxisDataForMotorFactory axisDataForMotorFactory, 
        IMechanicalSystemDataFactory mechanicalSystemDataFactory) : base(axis, changeObserver, considerOptions, configResultsProviderFactory)
    {
        _useSelectedBaseTypeFromPersistance = useSelectedBaseTypeFromPersistance;
        _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
        _cultureInfo = cultureInfo;
        _brakingResistorFactory = brakingResistorFactory;
        _converterDataProviderForDriveSystemFactory = converterDataProviderForDriveSystemFactory;
        _loadDataProviderFactory = loadDataProviderFactory;
        _axisDataForMotorFactory = axisDataForMotorFactory;
        _mechanicalSystemDataFactory = mechanicalSystemDataFactory;
    }

    /// <summary>
    /// Null when no axis is set; otherwise read from the portfolio settings on every access.
    /// </summary>
    public override AmbientConditionsMotor? AmbientConditions
        => Axis?.GetPortfolioSettings().GetAmbientConditions4Motor();

    public override GearedDimensioningSpecifications DimSpecs
    {
        get
        {
            // A new reader is built on every access, so the value follows the current axis and
            // motor instead of a cached copy.
            var inputDataFactory = new ServiceInputReaderFromAdapter(Axis, ReadOnlyMotor);

            return inputDataFactory.ReadGearedDimensioningSpecifications();
        }
    }

    public override MotorSolution MotorSolution
    {
        get
        {
            var inputDataFactory = new ServiceInputReaderFromAdapter(Axis, ReadOnlyMotor);

            return inputDataFactory.ReadMotorPortfolioSettings().MotorSolution;
        }
    }

    /// <summary>
    /// Evaluates to false when the axis is null.
    /// </summary>
    public override bool IsPlanetaryGearbox
        => Axis?.GetPortfolioSettings().GetGearBoxForPortfolio()
            .MotorTypeIsPlanetaryDirectGearBoxMotor ?? false;

    public override bool ShowHydraInfo
    {
        get
        {
            // True when the load has no load type, or when a load group exists and reports a
            // load-characteristics load type; a missing load group counts as false.
            return Axis.GetLoadAdapter().HasNoneLoadType() || (Axis.GetLoadAdapter().GetLoadGroup()
                ?.HasLoadCharacteristicsLoadType()
                ?? false);
        }
    }

    public override bool IsConverterIntegrated => true;

    /// <summary>
    /// Same condition as IsMotionProfileAndMechanicsSpecified: motion profile and mechanics must be
    /// specified and the torque must not be sinusoidal.
    /// </summary>
    public override bool IsMechanicsSpecifiedForMechanicalBrake
        => Axis.GetLoadAdapter().AreMotionProfileAndMechanicsSpecified() &&
           !IsTorqueSinusoidalForMechanics();

    public override bool IsProductAvailableInDatabase
        => Result?.IsProductAvailableInDatabase ?? false;

    public override bool IsDataIdAvailableOnResult
        => Result?.MotorProductDataId is not null;

    /// <summary>
    /// Traced: no Result gives null, so false; a data id whose base-type id is empty gives !true,
    /// so false; a filled base-type id gives true.
    /// </summary>
    public override bool IsSolutionSelected => !Result?.MotorProductDataId?.IsBaseTypeDataIdNullOrEmpty() ?? false;
    public override bool IsMotionProfileAndMechanicsSpecified => IsMechanicalSystemAvailableForMechanicalBrake();

    public override MotorCompleteDimensioningData? CompleteDimensioningData
        => Result?.GearedMotorOrDriveSystemData?.MotorCompleteDimensioningData;

    public override GetDriveSystemDetailsInput GetInputData()
    {
        // The factory is rebuilt on each call with the current flags, so values set by
        // SetMotorDataIdToShowDetails apply to the next request.
        var inputDataFactory = new GetDriveSystemDetailsInputFactory(
            Axis,
            ReadOnlyMotor,
            ConsiderOptions, 
            _useSelectedBaseTypeFromPersistance,
            _brakingResistorFactory,
            _converterDataProviderForDriveSystemFactory,
            ConfigResultsProviderFactory,
            _loadDataProviderFactory,
            _axisDataForMotorFactory,
            _getDefaultFactorsForSimpleSelection);

        // The stored id is passed even while it is still null.
        return inputDataFactory.GetInputData(_motorProductDataId);
    }

    public override void RegisterForAxisEvents()
    {
        // The null-forgiving operator assumes Axis is set before registration.
        ChangeObserver.Register(this, Axis!.Id, _axisNotifications);
    }

    public override void UnRegisterForAxisEvents()
    {
        ChangeObserver.UnRegister(this, Axis!.Id);
    }

    /// <summary>
    /// A null argument is ignored; the two checks are independent, so one batch holding both ids
    /// runs the drive-system handler first and then the load handler.
    /// </summary>
    protected override void HandleAxisChanges(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        if (occurredNotifications.GetNotificationIds().Contains((int)AxisNotifications.DriveSystemCreatedOrRemoved))
        {
            OnDriveSystemCreatedOrRemoved();
        }

        if (occurredNotifications.GetNotificationIds().Contains((int)AxisNotifications.LoadCreatedOrRemoved))
        {
            OnLoadCreatedOrRemoved();
        }
    }

    public void OnDriveSystemCreatedOrRemoved()
    {
        // Hooks motor events to whatever motor the axis holds at this moment.
        RegisterForMotorEvents(Axis.GetMotor());
    }
        
    private bool IsMechanicalSystemAvailableForMechanicalBrake()
    {
        // Comparing with true makes a null Axis give false instead of throwing.
        return Axis?.GetLoadAdapter().AreMotionProfileAndMechanicsSpecified() == true &&
               !_mechanicalSystemDataFactory.IsTorqueSinusoidal(Axis?.Id);
    }

    protected override GetDriveSystemDetailsResult CreateAlternativeResult()
    {
        // Stands in for a service result when the product is missing from the database; it keeps
        // the requested id and an empty second argument.
        return GetDriveSystemDetailsResult.ProductNotAvailableInDatabaseResult(_motorProductDataId, "");
    }

    public override void SetMotorDataIdToShowDetails(
        MotorProductDataId? dataId, int? freqConvSeriesId, bool useSelectedBaseTypeFromPersistence, bool considerOptions)
    {
        // All three stored values are read by GetInputData on the next request.
        _useSelectedBaseTypeFromPersistance = useSelectedBaseTypeFromPersistence;
        _motorProductDataId = dataId;
        _considerOptions = considerOptions;

        // Raised after the fields are set so the recalculation it starts sees the new values.
        OnRelevantInputChanged(this, EventArgs.Empty);
    }

    public override BrakingDetails? ExtractBrakingDetailsFromResult(GetDriveSystemDetailsResult? result)
    {
        // A null anywhere in the chain, including a null result, yields null.
        return result?.GearedMotorOrDriveSystemData?.MotorCompleteDimensioningData?.MechanicalBrakeDimensioningData
            ?.MechanicalBrakeCheckResult?.BrakingDetails;
    }

    private bool IsTorqueSinusoidalForMechanics()
    {
        // The axis id is passed as null when Axis is null.
        return _mechanicalSystemDataFactory.IsTorqueSinusoidal(Axis?.Id);
    }
}
