/*
 * Keeps a summary of the articles for the axis's current motor and announces each refresh through
 * ProductArticlesInformationChanged. It registers with the change observer in two places: on the
 * axis for motor creation and removal, and on the current motor for braking power and base type
 * changes. Any notification rebuilds the whole summary. A creation or removal first moves the
 * motor registration to whatever motor the axis now holds. Initialize sets up these registrations
 * and Deinitialize removes them.
 */
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Enumerable = System.Linq.Enumerable;
using Desktop.Common.UI.Backend.Controller;


namespace Desktop.Motor.UI.Backend;

/// <summary>
/// Controller for managing and displaying the generation of the products.
/// </summary>
public class ProductArticlesController : IProductArticlesController, IChangeNotifiable
{
  protected readonly IReadOnlyAxis Axis;
  protected readonly IChangeObserver ChangeObserver;

  private IReadOnlyMotor? _motor;
  private ProductArticlesInformation _productArticlesInformation;

  /// <summary>
  /// Notification ids watched on the motor, handed to the observer as ints.
  /// </summary>
  private readonly HashSet<int> _motorNotifications = new()
    {
      (int)MotorNotifications.RatedPowerBrakingChanged,
      (int)MotorNotifications.BaseTypeSelected
    };

  /// <summary>
  /// Axis-level ids; only these cause the motor registration to be renewed.
  /// </summary>
  private readonly HashSet<int> _axisNotifications = new()
    {
      (int)AxisNotifications.MotorCreated,
      (int)AxisNotifications.MotorRemoved
    };


  public event EventHandler? ProductArticlesInformationChanged;

  /// <summary>
  /// Initializes a new instance of the <see cref="ProductArticlesController"/> class.
  /// </summary>
  /// <param name="axis">Axis object.</param>
  /// <param name="changeObserver">ChangeObserver</param>
  public ProductArticlesController(IReadOnlyAxis axis, IChangeObserver changeObserver)
  {
    Axis = axis;
    ChangeObserver = changeObserver;

    // Placeholder until Initialize runs: an empty family and drive train, plus one empty article,
    // so the list always has an entry.
    _productArticlesInformation = new ProductArticlesInformation(
      string.Empty,
      string.Empty,
      new[] { new ArticleInformation(string.Empty, string.Empty) });
  }

  public ProductArticlesInformation ProductArticlesInformation
  {
    get => _productArticlesInformation;
    // Raises the change event on every assignment, even when the new value equals the old one.
    protected set
    {
      _productArticlesInformation = value;
      ProductArticlesInformationChanged?.Invoke(this, EventArgs.Empty);
    }
  }

  public void Notify(IReadOnlySet<OccurredNotifications> notifications)
  {
    // Only the container whose ObjectId is this axis is examined. Motor notifications are not
    // inspected here but still lead to the rebuild below.
    HandleAxisChanges(
      notifications.FirstOrDefault(
        (OccurredNotifications notificationContainer)
          => notificationContainer.ObjectId == Axis.Id));
    UpdateCompleteProductArticlesInformation();
  }

  /// <summary>
  /// Handles the changes of the axis events.
  /// </summary>
  /// <param name="occurredNotifications">Occurred nofications, null if nothing occured</param>
  protected virtual void HandleAxisChanges(OccurredNotifications? occurredNotifications)
  {
    if (occurredNotifications == null)
    {
      return;
    }

    // Either id is enough to trigger re-registration; if both arrive in one batch, the motor is
    // still re-registered only once.
    if (occurredNotifications.GetNotificationIds().Contains((int)AxisNotifications.MotorCreated) ||
        occurredNotifications.GetNotificationIds().Contains((int)AxisNotifications.MotorRemoved))
    {
      OnMotorCreatedOrRemoved();
    }
  }

  /// <summary>
  /// Updates the complete product articles information.
  /// </summary>
  protected void UpdateCompleteProductArticlesInformation()
  {
    IReadOnlyMotor? motor = null;
    if (Axis != null)
    {
      motor = Axis.GetMotor();
    }

    // Starts from the same placeholder, so removing the motor resets the view.
    ProductArticlesInformation productArticleInformation
      = new ProductArticlesInformation(
        string.Empty,
        string.Empty,
        new[] { new ArticleInformation(string.Empty, string.Empty) });

    if (motor != null)
    {
      var baseTypeProductFamily = motor.GetSelectedBaseTypeProductFamily();
      var driveTrainId = motor.DriveTrainId();
      var articlesMotor = motor.GetArticlesFromMotorContainer();
      var articlesGeared = motor.GetArticlesFromAdapterGearedContainer();
      var articlesConverter = motor.GetArticlesFromConverterContainer4DriveSystem();
      // Articles are listed motor first, then geared adapter, then drive-system converter.
      productArticleInformation = new ProductArticlesInformation(
          baseTypeProductFamily, driveTrainId, Enumerable.Concat(Enumerable.Concat(articlesMotor, articlesGeared), articlesConverter).GetArticlesInformation());
    }

    ProductArticlesInformation = productArticleInformation;
  }

  #region ControllerBase

  /// <inheritdoc/>
  public virtual void Deinitialize()
  {
    ChangeObserver.UnRegisterAll(this);
  }

  /// <inheritdoc/>
  public virtual void Initialize()
  {
    // The axis registration comes first, then the current motor's, then a first build, so the view
    // is filled before any notification arrives.
    ChangeObserver.Register(this, Axis.Id, _axisNotifications);
    RegisterForMotorEvents(Axis.GetMotor());
    UpdateCompleteProductArticlesInformation();
  }

  #endregion ControllerBase


  #region Motor Events

  /// <summary>
  /// Called when a motor is created or removed.
  /// </summary>
  protected void OnMotorCreatedOrRemoved()
  {
    RegisterForMotorEvents(Axis.GetMotor());
  }

  protected void RegisterForMotorEvents(IReadOnlyMotor? motor)
  {
    // Drops the previous motor's registration first, so at most one motor is watched at a time; a
    // null motor leaves none registered.
    UnRegisterFromMotorEvents();
    if (motor == null)
    {
      return;
    }
    _motor = motor;
    ChangeObserver.Register(this, _motor.Id, _motorNotifications);
  }

  protected void UnRegisterFromMotorEvents()
  {
    if (_motor == null)
    {
      return;
    }
    ChangeObserver.UnRegister(this, _motor.Id);
    _motor = null;
  }
  #endregion
}
