/*
 * Builds the input for the service that finds suitable motor modules for one axis, and keeps the
 * result of that search. GetInputData collects several things for the axis: its data, the motor
 * module's product filter settings, motor and dimensioning data, and candidate modules from the
 * project. When no motor is selected, it also takes simple load currents from the converter's
 * settings. While doing so it refreshes ActiveFilterCount. RegisterForEvents subscribes to project
 * notifications, to assignment notifications on the axis and to notifications of the control unit
 * currently assigned. Notify moves that last registration to the new control unit whenever the
 * axis reports an assignment change.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.Common.ControllerStrategies;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.ApplicationServices.MotorModule.SS_FindSuitableMotorModules;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies;
/// <summary>
/// The controller strategy clas for motor module suitable solutions
/// </summary>
public class MotorModuleSuitableSolutionsControllerStrategy : ConverterBaseSuitableSolutionsControllerStrategy,
    IControllerStrategy<FindSuitableMotorModulesInput, FindSuitableMotorModulesResult>
{
  #region Fields

  /// <summary>
  /// Backing field for Result; it is written only through the Result setter, so every stored result
  /// raises ResultChanged.
  /// </summary>
  private FindSuitableMotorModulesResult _result;
  /// <summary>
  /// Notification ids that RegisterForEvents registers against the project group id.
  /// </summary>
  private readonly HashSet<int> _projectNotifications = new()
    {
      15100,
      15024
    };
  /// <summary>
  /// Last count computed by GetInputData; the setter raises ActiveFilterCountChanged.
  /// </summary>
  private int _activeFilterCount;
  private readonly IMotorData4ConverterDimensioningFactory _motorData4ConverterDimensioningFactory;
  private readonly IMotorModuleDataFactory _motorModuleDataFactory;
  private readonly IReadOnlyProject _project;

  #endregion Fields

  #region Constructors

  /// <summary>
  /// Observer, axis, axis-data factory and dimensioning factory go to the base class; the remaining
  /// dependencies stay here.
  /// </summary>
  public MotorModuleSuitableSolutionsControllerStrategy(IChangeObserver changeObserver, IReadOnlyAxis readOnlyAxis,
    IAxisDataForMMFactory axisDataForMotorModulesFactory, IMotorModuleDataFactory motorModuleDataFactory,
    IDimensioningSpecificationsFactory dimensioningSpecificationsFactory,
    IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory, IReadOnlyProject project) : base(
    changeObserver, readOnlyAxis, axisDataForMotorModulesFactory, dimensioningSpecificationsFactory)
  {
    _motorData4ConverterDimensioningFactory = motorData4ConverterDimensioningFactory;
    _project = project;
    _motorModuleDataFactory = motorModuleDataFactory;
  }

  #endregion Constructors

  #region Properties

  /// <summary>
  /// Result data of the search command
  /// </summary>
  public FindSuitableMotorModulesResult Result
  {
    get => _result;
    private set
    {
      _result = value;
      // Raised on every assignment, including when the same result is stored again.
      ResultChanged?.Invoke(this, EventArgs.Empty);
    }
  }

  /// <summary>
  /// Active filter count
  /// </summary>
  public int ActiveFilterCount
  {
    get => _activeFilterCount;
    private set
    {
      _activeFilterCount = value;
      ActiveFilterCountChanged?.Invoke(this, EventArgs.Empty);
    }
  }

  #endregion Properties

  #region Events

  public event EventHandler ResultChanged;
  public event EventHandler ActiveFilterCountChanged;

  #endregion Events

  #region Public methods

  /// <summary>
  /// Ids watched on the axis itself; when one of them arrives, HandleCuAssignmentChanges
  /// re-registers the control unit notifications.
  /// </summary>
  private readonly HashSet<int> _cuAssignmentNotifications = new()
  {
    20030
  };
  /// <summary>
  /// Ids registered against the id of whichever control unit is currently assigned to the axis.
  /// </summary>
  private readonly HashSet<int> _cuNotifications = new()
  {
    90112
  };

  /// <summary>
  /// The base registration runs first. The control unit step is skipped when the axis has no
  /// assigned control unit id.
  /// </summary>
  public override void RegisterForEvents()
  {
    base.RegisterForEvents();
    ChangeObserver.Register(this, _project.GetProjectGroupId(), _projectNotifications);
    ChangeObserver.Register(this, ReadOnlyAxis.Id, _cuAssignmentNotifications);
    RegisterControlUnitNotifications(ReadOnlyAxis.GetAssignedControlUnitId());
  }

  /// <summary>
  /// Returns the input data of the search service
  /// </summary>
  /// <returns>Input data of search</returns>
  public FindSuitableMotorModulesInput GetInputData()
  {
    IAxisDataForMM axisDataForMM = AxisDataForConvertersFactory.GetAxisDataForMotorModules(ReadOnlyAxis.Id);
    // This is null when the converter is not an IReadOnlyMotorModule. The filter settings then
    // become null, and GetActiveFilterCount receives two nulls.
    IReadOnlyMotorModule readOnlyMotorModule = ReadOnlyAxis.GetConverter() as IReadOnlyMotorModule;
    ProductFilterSettings productFilterSettings = readOnlyMotorModule?.GetProductFilterSettings();

    int activeFilterCount = GetActiveFilterCount(productFilterSettings?.SelectionFilter, productFilterSettings?.RangeFilter);
    // The guard keeps the event quiet when nothing changed, e.g. a count of 2 that is still 2
    // raises nothing.
    if (ActiveFilterCount != activeFilterCount)
    { ActiveFilterCount = activeFilterCount; }

    IMotorModuleData motorModuleData = _motorModuleDataFactory.GetMotorModuleData(ReadOnlyAxis.Id);
    IMotorData4ConverterDimensioning motorData4ConverterDimensioning =
      _motorData4ConverterDimensioningFactory.GetMotorData4ConverterDimensioning(ReadOnlyAxis.Id);

    DimensioningSpecifications dimensioningSpecifications =
      DimensioningSpecificationsFactory.GetDimensioningSpecifications(ReadOnlyAxis.Id);

    IEnumerable<MotorModuleData> possibleDMMs = GetPossibleDMMs();

    // Stays null when a motor is selected, so load currents are sent only for axes without a
    // motor.
    SimpleLoadCurrents simpleLoadCurrents = null;
    if (!ReadOnlyAxis.IsMotorSelected())
    {
      IReadOnlyConverterSimpleLoadSettings simpleLoadSettings = readOnlyMotorModule?.GetDefineSimpleLoadSettings();
      // If the motor module or its settings are missing, an object is still created, with both
      // currents null.
      simpleLoadCurrents = new SimpleLoadCurrents
      {
        RequiredRmsCurrent = simpleLoadSettings?.GetRequiredRMSCurrent()?.Value,
        RequiredMaxCurrent = simpleLoadSettings?.GetRequiredMaxCurrent()?.Value
      };
    }

    // Builds a FindSuitableMotorModulesInput; axisDataForMM is used here without a null check.
    return new(motorModuleData,
         possibleDMMs,
          axisDataForMM.GetPortfolioSelectionSettings(),
          motorData4ConverterDimensioning,
          productFilterSettings,
          dimensioningSpecifications,
            ReadOnlyAxis.GetSelectedControlMode(),
            simpleLoadCurrents);

  }

  /// <summary>
  /// Keeps only those project modules that pass every check: not this axis's own module, no
  /// existing DMM connection, the owning axis on the same DC link, and an order number that passes
  /// IsDoubleMotorModule. The collection expression materializes the list, so the project is
  /// queried once per call.
  /// </summary>
  private IEnumerable<MotorModuleData> GetPossibleDMMs()
  {
    // The empty fallbacks keep the comparisons defined. If this axis has no DC link, it becomes
    // "", while a candidate whose axis lookup yields null compares unequal and is dropped.
    string currentMomoId = ReadOnlyAxis.GetMotorModule()?.Id ?? string.Empty;
    var currentDcLinkId = ReadOnlyAxis.GetAssignedDcLinkId() ?? string.Empty;
    return [.. _project.GetDoubleMotorModulesFromProject()
      .Where(x => x.id != currentMomoId && !_project.HasDMMConnection(x.id) && _project.GetAxisByDevice(x.id)?.GetAssignedDcLinkId() == currentDcLinkId
                  && IsDoubleMotorModule(x.orderNumber))
      .Select(dmm => new MotorModuleData(dmm.id, dmm.orderNumber))];
  }

  /// <summary>
  /// Delegates to CheckCharInOrderNumber with position 7 and character '2'.
  /// </summary>
  private bool IsDoubleMotorModule(string orderNumber)
  {
    return Shared.Common.DomainModel.Commons.OrderNumberOperations.CheckCharInOrderNumber(orderNumber,7,'2');
  }

  /// <summary>
  /// Set the result of search service
  /// </summary>
  /// <param name="result">Result data of search service</param>
  public void SetSearchServiceResult(FindSuitableMotorModulesResult result)
  {
    Result = result;
  }

  #endregion Public methods

  #region Private methods

  /// <summary>
  /// Assignment changes are handled before the base class processes the same notifications.
  /// </summary>
  public override void Notify(IReadOnlySet<OccurredNotifications> notifications)
  {
    HandleCuAssignmentChanges(notifications);
    base.Notify(notifications);
  }

  /// <summary>
  /// Only the first notification whose ObjectId equals the axis id is examined.
  /// </summary>
  private void HandleCuAssignmentChanges(IEnumerable<OccurredNotifications> notifications)
  {
    var updatedOrParameterizedObject = notifications
      .FirstOrDefault(x => x.ObjectId == ReadOnlyAxis.Id);
    if (updatedOrParameterizedObject == null ||
        !updatedOrParameterizedObject.GetNotificationIds().Intersect(_cuAssignmentNotifications).Any())
    { return; }

    // The old registration is removed before the new one is added. If the axis now has no control
    // unit, nothing is registered.
    UnRegisterControlUnitNotifications();
    RegisterControlUnitNotifications(ReadOnlyAxis.GetAssignedControlUnitId());
  }

  private void RegisterControlUnitNotifications(string? cuId)
  {
    // A null or whitespace id leaves _cuId untouched and registers nothing.
    if (string.IsNullOrWhiteSpace(cuId)) { return; }

    this._cuId = cuId;
    this.ChangeObserver.Register(this, cuId, this._cuNotifications);
  }

  private void UnRegisterControlUnitNotifications()
  {
    // When nothing is registered, there is nothing to undo.
    if (string.IsNullOrWhiteSpace(this._cuId)) { return; }

    this.ChangeObserver.UnRegister(this, this._cuId);
    this._cuId = null;
  }
  /// <summary>
  /// Id of the control unit this instance is registered with; null when none.
  /// </summary>
  private string? _cuId;
  #endregion Private methods
}
