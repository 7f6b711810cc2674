// Written for this build (no file held it): the dimensioning specifications of an axis's linear motor (cooling, precision cooler,
// traversing distance, secondary section, heat sink profiles, air gap), read from and written to the motor adapter.
using System;
using System.Collections.Generic;
using System.Threading;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Common.UI.Backend.DimensionSpecification;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Desktop.Motor.UI.Backend.UpdateArticles;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Load.ApplicationServices.Common.SS_CalculateTraversingDistance;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Desktop.Motor.UI.Backend.LinearMotor;

/// <summary>
/// Offers the linear motor's dimensioning specifications. A change that alters the motor's articles first yields an
/// update-article controller for the new specifications (the screen shows its dialog), then is written with the updated
/// articles. The traversing distance that the load (linear feeder) requires is calculated from the axis's load.
/// </summary>
public class LinearMotorDimSpecsController : ILinearMotorDimSpecsController, IChangeNotifiable
{
    /// <summary>
    /// Every value of each enum is offered, in the order Enum.GetValues returns them (ascending by
    /// underlying value); the arrays fit IReadOnlyList directly.
    /// </summary>
    private static readonly IReadOnlyList<CoolingMethodLinearMotor> CoolingMethods = Enum.GetValues<CoolingMethodLinearMotor>();
    private static readonly IReadOnlyList<SecondarySectionConfiguration> SecondarySectionConfigurations = Enum.GetValues<SecondarySectionConfiguration>();

    private readonly IAxis _axis;
    private readonly IChangeObserver _changeObserver;
    private readonly INewUpdateMotorArticleControllerFactory _newUpdateMotorArticleControllerFactory;
    private readonly ICalculateTraversingDistanceInputFactory _calculateTraversingDistanceInputFactory;
    private readonly IServiceJobEx<CalculateTraversingDistanceInput, CalculateTraversingDistanceResult> _calculateTraversingDistance;

    /// <summary>
    /// The motor and load sets are registered on the current motor and load ids by
    /// RegisterMotorAndLoad; the axis set is registered on the axis id in Initialize.
    /// </summary>
    private readonly HashSet<int> _motorNotifications = [(int)MotorNotifications.DimensioningSpecificationsChanged];
    private readonly HashSet<int> _axisNotifications = [(int)AxisNotifications.LoadCreatedOrRemoved];
    private readonly HashSet<int> _loadNotifications = [(int)LoadNotifications.LoadDataChanged];

    /// <summary>
    /// The ids registered last, kept so that RegisterMotorAndLoad can unregister them before it
    /// registers the current objects.
    /// </summary>
    private string? _motorId;
    private string? _loadId;

    public LinearMotorDimSpecsController(IAxis axis, IChangeObserver changeObserver,
        INewUpdateMotorArticleControllerFactory newUpdateMotorArticleControllerFactory,
        ICalculateTraversingDistanceInputFactory calculateTraversingDistanceInputFactory,
        IServiceJobEx<CalculateTraversingDistanceInput, CalculateTraversingDistanceResult> calculateTraversingDistance)
    {
        _axis = axis;
        _changeObserver = changeObserver;
        _newUpdateMotorArticleControllerFactory = newUpdateMotorArticleControllerFactory;
        _calculateTraversingDistanceInputFactory = calculateTraversingDistanceInputFactory;
        _calculateTraversingDistance = calculateTraversingDistance;
    }

    public event EventHandler? DimSpecsValueChanged;
    public event EventHandler? CalculatedTraversingDistanceValueChanged;

    /// <summary>
    /// Null when the factory gives no input or the job gives no result.
    /// </summary>
    public double? TraversingDistanceFromLinearFeeder { get; private set; }

    public LinearMotorDimSpecsInformation? LinearMotorDimSpecsInformation { get; private set; }

    /// <summary>
    /// Registers first, then computes both values. The dim-spec update always raises its event; the
    /// traversing-distance update raises its event only if the result differs from the current
    /// value.
    /// </summary>
    public void Initialize()
    {
        _changeObserver.Register(this, _axis.Id, _axisNotifications);
        RegisterMotorAndLoad();

        UpdateTraversingDistance();
        UpdateDimSpecsInformation();
    }

    public void Deinitialize()
    {
        // The cleared ids keep a later Initialize from unregistering stale objects. The computed
        // values stay as they are.
        _changeObserver.UnRegisterAll(this);
        _motorId = null;
        _loadId = null;
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // GetEnumerator().MoveNext() is true when at least one object reported the id, which works
        // as an Any test.
        var loadChanged = notifications.CollectObjectIds((int)AxisNotifications.LoadCreatedOrRemoved).GetEnumerator().MoveNext();
        if (loadChanged)
        {
            // A load created or removed can leave other motor and load objects on the axis, so the
            // registrations are renewed before anything is computed again.
            RegisterMotorAndLoad();
        }

        // A load change also triggers a new distance, since the load the distance came from may be
        // gone.
        if (loadChanged || notifications.CollectObjectIds((int)LoadNotifications.LoadDataChanged).GetEnumerator().MoveNext())
        {
            UpdateTraversingDistance();
        }

        if (notifications.CollectObjectIds((int)MotorNotifications.DimensioningSpecificationsChanged).GetEnumerator().MoveNext())
        {
            UpdateDimSpecsInformation();
        }
    }

    /// <summary>
    /// Like the other setters below, this does nothing when the axis has no motor.
    /// </summary>
    public void SetMaxTraversingDistance(SZDouble? value, IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
        => _axis.GetMotor()?.SetMaxTraversingDistance(value, updatedArticles);

    public void SetPrecisionCoolerNeeded(bool value, IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
        => _axis.GetMotor()?.SetPrecisionCoolerNeeded(value, updatedArticles);

    public void SetHeatSinkProfilesNeeded(bool value, IReadOnlyList<UpdatedDeviceArticles> updatedArticles)
        => _axis.GetMotor()?.SetHeatSinkProfilesNeeded(value, updatedArticles);

    /// <summary>
    /// The only setter without updated articles: the air gap passes through no update-article step.
    /// </summary>
    public void SetAirGap(SZDouble? value)
        => _axis.GetMotor()?.SetAirGap(value);

    public (bool selectionPossible, INewUpdateArticleController updateArticleController) GetUpdateArticleController4PrecisionCooler(bool selectedValue)
        => GetUpdateArticleController(specs => specs.PrecisionCoolerNeeded != selectedValue, specs => specs.CreateFromPrecisionCoolerNeeded(selectedValue));

    /// <summary>
    /// The stored double is turned into an SZDouble and compared through Compare.Double.IsEqual
    /// rather than with ==.
    /// </summary>
    public (bool selectionPossible, INewUpdateArticleController updateArticleController) GetUpdateArticleController4MaxTraversingDistance(SZDouble? selectedValue)
        => GetUpdateArticleController(specs => !Compare.Double.IsEqual(ToSZDouble(specs.MaxTraversingDistance), selectedValue),
            specs => specs.CreateFromMaxTraversingDistance(selectedValue?.Value));

    public (bool selectionPossible, INewUpdateArticleController updateArticleController) GetUpdateArticleController4SecondarySectionConfiguration(SecondarySectionConfiguration selectedValue)
        => GetUpdateArticleController(specs => specs.SecondarySectionConfig != selectedValue, specs => specs.CreateFromSecondarySectionConfig(selectedValue));

    public (bool selectionPossible, INewUpdateArticleController updateArticleController) GetUpdateArticleController4HeatSinkProfiles(bool selectedValue)
        => GetUpdateArticleController(specs => specs.HeatsinkProfilesNeeded != selectedValue, specs => specs.CreateFromHeatsinkProfilesNeeded(selectedValue));

    /// <summary>
    /// The precision cooler is kept only if the new method allows it and it was already needed. For
    /// example, water cooling with the cooler needed, switched to another method, gives false;
    /// switching back to water gives true only if the stored specs still hold true.
    /// </summary>
    private (bool selectionPossible, INewUpdateArticleController updateArticleController) GetUpdateArticleController4CoolingMethod(CoolingMethodLinearMotor selectedValue)
        => GetUpdateArticleController(specs => specs.CoolingMethod != selectedValue,
            specs => specs.CreateFromCoolingMethod(selectedValue, IsPrecisionCoolerAvailable(selectedValue) && specs.PrecisionCoolerNeeded));

    /// <summary>
    /// A value equal to the stored one (the screen echoes the stored values back) or an axis without a motor needs no
    /// update: the selection is then not passed on.
    /// </summary>
    private (bool selectionPossible, INewUpdateArticleController updateArticleController) GetUpdateArticleController(
        Func<LinearMotorDimSpecs, bool> isChanged, Func<LinearMotorDimSpecs, LinearMotorDimSpecs> createChangedSpecs)
    {
        // Callers must check selectionPossible before they use the controller, because the
        // controller is null! whenever it is false.
        var specs = _axis.GetMotor()?.GetLinearMotorDimSpecs();
        if (specs == null || !isChanged(specs))
        {
            return (false, null!);
        }

        // The changed specs are built from the stored ones, so only the one selected value
        // differs. ConfigInput4NoInput is the single config input handed to the factory.
        var controller = _newUpdateMotorArticleControllerFactory.CreateForLinearMotor(_axis, createChangedSpecs(specs),
            new List<IConfigInputFromController> { new ConfigInput4NoInput() });
        return (true, controller);
    }

    private void RegisterMotorAndLoad()
    {
        // Unregistering first keeps only one motor and one load registered as the axis' objects
        // change.
        if (_motorId != null)
        {
            _changeObserver.UnRegister(this, _motorId);
            _motorId = null;
        }

        if (_loadId != null)
        {
            _changeObserver.UnRegister(this, _loadId);
            _loadId = null;
        }

        var motor = _axis.GetMotor();
        if (motor != null)
        {
            _motorId = motor.Id;
            _changeObserver.Register(this, _motorId, _motorNotifications);
        }

        // The load tracked is the adapter's Load4Dimensioning; no adapter or no such load leaves
        // _loadId null.
        var load = _axis.GetLoadAdapter()?.Load4Dimensioning;
        if (load != null)
        {
            _loadId = load.Id;
            _changeObserver.Register(this, _loadId, _loadNotifications);
        }
    }

    private void UpdateTraversingDistance()
    {
        var input = _calculateTraversingDistanceInputFactory.Create(_axis.Id);
        // The job runs here with CancellationToken.None and its result is read directly; a null
        // result gives a null distance.
        var traversingDistance = input == null ? null : _calculateTraversingDistance.Execute(input, null!, CancellationToken.None)?.TraversingDistance;
        // Nullable.Equals treats two nulls as equal. For example, 2.5 then 2.5 raises nothing,
        // while 2.5 then null raises the event.
        if (Nullable.Equals(traversingDistance, TraversingDistanceFromLinearFeeder))
        {
            return;
        }

        TraversingDistanceFromLinearFeeder = traversingDistance;
        CalculatedTraversingDistanceValueChanged?.Invoke(this, EventArgs.Empty);
    }

    private void UpdateDimSpecsInformation()
    {
        var motor = _axis.GetMotor();
        var specs = motor?.GetLinearMotorDimSpecs();
        // The information is cleared and the event still fires, so listeners drop the values they
        // show.
        if (motor == null || specs == null)
        {
            LinearMotorDimSpecsInformation = null;
            DimSpecsValueChanged?.Invoke(this, EventArgs.Empty);
            return;
        }

        // The getter reads the specs again on each call instead of using the captured specs. The
        // setter passes the cooler flag allowed for the new method and that method's default air
        // gap.
        var coolingMethodDimSpec = SingleSelectWithNewUpdateArticleDimSpec<CoolingMethodLinearMotor>.Create(
            CoolingMethods,
            () => motor.GetLinearMotorDimSpecs()?.CoolingMethod,
            (value, updatedArticles) => motor.SetCoolingMethodLinearMotor(value,
                IsPrecisionCoolerAvailable(value) && motor.GetLinearMotorDimSpecs().PrecisionCoolerNeeded, GetDefaultAirGap(value), updatedArticles),
            value => GetUpdateArticleController4CoolingMethod(value),
            true, true);

        var secondarySectionDimSpec = SingleSelectWithNewUpdateArticleDimSpec<SecondarySectionConfiguration>.Create(
            SecondarySectionConfigurations,
            () => motor.GetLinearMotorDimSpecs()?.SecondarySectionConfig,
            (value, updatedArticles) => motor.SetSecondarySectionConfiguration(value, updatedArticles),
            value => GetUpdateArticleController4SecondarySectionConfiguration(value),
            true, true);

        // A snapshot of the specs at this moment; it is rebuilt when
        // DimensioningSpecificationsChanged arrives.
        LinearMotorDimSpecsInformation = new LinearMotorDimSpecsInformation(coolingMethodDimSpec, secondarySectionDimSpec,
            IsPrecisionCoolerAvailable(specs.CoolingMethod), specs.PrecisionCoolerNeeded, specs.HeatsinkProfilesNeeded,
            ToSZDouble(specs.MaxTraversingDistance), motor.GetAirGap());
        DimSpecsValueChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// The precision cooler sits on a water-cooled primary section only.
    /// </summary>
    private static bool IsPrecisionCoolerAvailable(CoolingMethodLinearMotor coolingMethod) => coolingMethod == CoolingMethodLinearMotor.WaterCooling;

    /// <summary>
    /// Water cooling takes its own default air gap; every other method takes the natural-cooling
    /// default.
    /// </summary>
    private static double GetDefaultAirGap(CoolingMethodLinearMotor coolingMethod)
        => coolingMethod == CoolingMethodLinearMotor.WaterCooling ? CommonConstants.AirGapDefaultWaterCool : CommonConstants.AirGapDefaultNaturalCool;

    /// <summary>
    /// Null stays null; any value is wrapped in a new SZDouble.
    /// </summary>
    private static SZDouble? ToSZDouble(double? value) => value.HasValue ? new SZDouble(value.Value) : null;
}
