/*
 * Supplies the input for the motor module details service from the axis's selected base type, and
 * stores that service's result. GetInputData reads the base-type order number from the axis's
 * motor module. When the project reports a DMM connection for that module, it passes along the
 * connected device id, and otherwise an empty string. Event registration follows the same pattern
 * as MotorModuleSuitableSolutionsControllerStrategy: project, axis-assignment and control unit
 * notifications. Notify re-registers the control unit whenever the axis reports an assignment
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.Common.ControllerStrategies;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies;
/// <summary>
/// Controller strategy for managing the selected motor module base type
/// </summary>
public class SelectedBasetypeControllerStrategy : BaseSelectedBasetypeControllerStrategy<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult>
{
  #region Fields

  private readonly IAxis _axis;
  private readonly IReadOnlyProject _project;
  private readonly IMotorModuleInputFactory _inputFactory;
  private GetMotorModuleDetailsResult _result;

  /// <summary>
  /// Registered against the project group id.
  /// </summary>
  private readonly HashSet<int> _projectNotifications = new()
  {
    15100,
  };
  /// <summary>
  /// Ids watched on the axis id; a match re-points the control unit registration.
  /// </summary>
  private readonly HashSet<int> _cuAssignmentNotifications = new()
  {
    20030
  };
  private readonly HashSet<int> _cuNotifications = new()
  {
    90112
  };

  #endregion Fields

  #region Constructors

  /// <summary>
  /// The base constructor receives null as its third argument; axis is kept both here and in the
  /// base.
  /// </summary>
  public SelectedBasetypeControllerStrategy(IChangeObserver changeObserver, IAxis axis, IReadOnlyProject project, IMotorModuleInputFactory inputFactory) : base(changeObserver, axis, null)
  {
    _axis = axis;
    _project = project;
    _inputFactory = inputFactory;
  }

  #endregion Constructors

  #region Properties

  public override GetMotorModuleDetailsResult Result
  {
    get => _result;
    // Every assignment raises the result-changed notification through CallOnResultChanged.
    protected set
    {
      _result = value;
      CallOnResultChanged(this, EventArgs.Empty);
    }
  }

  #endregion Properties

  #region Methods

  public override GetMotorModuleDetailsInput GetInputData()
  {
    var motorModule = ReadOnlyAxis.GetMotorModule();
    // Null when the axis has no motor module; that null order number is still passed to the
    // factory.
    var orderNumber = motorModule?.GetSelectedBaseTypeOrderNumber();

    // on dmms connected momos there is no autocalc for power module voltage
    string dmmPowerModuleArticleId = string.Empty;
    // Only modules with a DMM connection get the connected device id; the others keep the empty
    // string.
    if (motorModule != null && _project.HasDMMConnection(motorModule.Id))
    { dmmPowerModuleArticleId = _project.GetConnectedDeviceId(motorModule.Id); }

    return new GetMotorModuleDetailsInput(
      _inputFactory.CreateMotorModuleCalculationsInput(ReadOnlyAxis.Id, orderNumber, true, dmmPowerModuleArticleId));
  }

  /// <summary>
  /// Unlike the suitable-solutions strategy, the base registration runs last here.
  /// </summary>
  public override void RegisterForEvents()
  {
    ChangeObserver.Register(this, _project.GetProjectGroupId(), _projectNotifications);
    ChangeObserver.Register(this, ReadOnlyAxis.Id, _cuAssignmentNotifications);
    RegisterControlUnitNotifications(ReadOnlyAxis.GetAssignedControlUnitId());
    base.RegisterForEvents();
  }

  public override void SetSearchServiceResult(GetMotorModuleDetailsResult result)
  {
    Result = result;
  }

  /// <summary>
  /// The converter used by the base class is the axis's motor module.
  /// </summary>
  protected override IBaseConverter GetConverter()
  {
    return _axis.GetMotorModule();
  }

  public override void Notify(IReadOnlySet<OccurredNotifications> notifications)
  {
    // The control unit registration is updated before the base handles the notifications.
    HandleCuAssignmentChanges(notifications);
    base.Notify(notifications);
  }

  /// <summary>
  /// Control unit id currently registered; null when none.
  /// </summary>
  private string? _cuId;

  private void HandleCuAssignmentChanges(IEnumerable<OccurredNotifications> notifications)
  {
    var updatedOrParameterizedObject = notifications
      .FirstOrDefault(x => x.ObjectId == ReadOnlyAxis.Id);
    // Only the first notification for the axis id counts, and only if it carries an id from
    // _cuAssignmentNotifications.
    if (updatedOrParameterizedObject == null ||
        !updatedOrParameterizedObject.GetNotificationIds().Intersect(_cuAssignmentNotifications).Any())
    { return; }

    UnRegisterControlUnitNotifications();
    RegisterControlUnitNotifications(ReadOnlyAxis.GetAssignedControlUnitId());
  }

  private void RegisterControlUnitNotifications(string? cuId)
  {
    // No assigned control unit means no registration, and _cuId keeps its value.
    if (string.IsNullOrWhiteSpace(cuId)) { return; }

    this._cuId = cuId;
    this.ChangeObserver.Register(this, cuId, _cuNotifications);
  }

  private void UnRegisterControlUnitNotifications()
  {
    // Skips the unregister call when nothing is registered.
    if (string.IsNullOrWhiteSpace(this._cuId)) { return; }

    this.ChangeObserver.UnRegister(this, this._cuId);
    this._cuId = null;
  }
  #endregion Methods
}
