/*
 * Adapts a linear-motor axis to the change-configuration controller contract. It gathers the
 * motor's order numbers, the axis's linear-motor configuration context and the selected option
 * into an input object, reports whether that input is complete, and saves the returned
 * configuration on the motor. Selection changes arrive through RaiseSelectionChanged and raise
 * InputChanged, while service state and results come back through the SetSearchService methods and
 * raise StateChanged and ResultChanged. It registers with the change observer for notification
 * 20001 on its axis, and when that id arrives it re-reads the motor from the axis, so Motor
 * follows the axis's current motor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

namespace Desktop.Motor.UI.Backend.LinearMotor
{
  public class LinearMotorChangeConfigurationControllerStrategy : IChangeConfigurationControllerStrategy
  {
    protected readonly IAxis Axis;
    private readonly CultureInfo _culture;
    /// <summary>
    /// Current motor of the axis; null until RegisterForEvents runs or while the axis has no motor,
    /// and every use below checks it for null.
    /// </summary>
    protected IMotor Motor;
    private ChangeConfigurationResult _result;
    private SearchServiceState _state;
    internal IOption Option;
    internal IOptionValue OptionValue;
    private readonly IChangeObserver _changeObserver;
    public event EventHandler StateChanged;
    public event EventHandler ResultChanged;
    public event EventHandler InputChanged;

    public ChangeConfigurationResult Result
    {
      get => this._result;
      protected set
      {
        this._result = value;
        // The event args carry Option as it is when the result is set, so a selection made before
        // the result arrives makes the args name the newer option.
        this.ResultChanged?.Invoke((object) this, (EventArgs) new AffectedOptionEventArgs(this.Option));
      }
    }

    public SearchServiceState State
    {
      get => this._state;
      private set
      {
        this._state = value;
        this.StateChanged?.Invoke((object) this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Notification ids registered for this axis; HandleAxisChanges reacts to the same id.
    /// </summary>
    private readonly HashSet<int> _axisNotifications = new HashSet<int>()
    {
      20001
    };

    public LinearMotorChangeConfigurationControllerStrategy(
      IAxis axis,
      IChangeObserver changeObserver,
      CultureInfo culture)
    {
      this.Axis = axis;
      this._culture = culture;
      this._changeObserver = changeObserver;
    }

    public virtual void RegisterForEvents()
    {
      this._changeObserver.Register((IChangeNotifiable) this, this.Axis.Id, this._axisNotifications);
      this.RegisterForMotorEvents(this.Axis.GetMotor());
    }

    public virtual void UnregisterFromEvents()
    {
      this.UnRegisterFromMotorEvents();
      // Motor is cleared before the axis check, so it is reset even when there is no axis.
      if (this.Axis == null)
        return;
      this._changeObserver.UnRegister((IChangeNotifiable) this, this.Axis.Id);
    }

    private void OnMotorCreatedOrRemoved() => this.RegisterForMotorEvents(this.Axis.GetMotor());

    private void RegisterForMotorEvents(IMotor motor)
    {
      // Clearing first means a null motor leaves Motor null rather than keeping the previous
      // motor.
      this.UnRegisterFromMotorEvents();
      if (motor == null)
        return;
      this.Motor = motor;
    }

    private void UnRegisterFromMotorEvents() => this.Motor = (IMotor) null;

    public ChangeConfigurationInput GetInputData()
    {
      // Prefers the motor's configuration order numbers and otherwise falls back to the base type
      // order number, used as both base and full number with no option list; with neither, the
      // input carries null order numbers.
      IOrderNumbers forConfiguration = this.Motor?.GetOrderNumbersForConfiguration();
      if (forConfiguration == null)
      {
        string orderNumber = this.Motor?.GetSelectedBaseTypeOrderNumber();
        if (!string.IsNullOrWhiteSpace(orderNumber))
          forConfiguration = (IOrderNumbers) new OrderNumbers(orderNumber, (List<IOrderNumberWithQuantity>) null, orderNumber);
      }
      return new ChangeConfigurationInput((IConfigContext) new ConfigContext((Dictionary<string, object>) this.Axis.GetLinearMotorConfigContextParameters()), forConfiguration, this._culture, this.Option, this.OptionValue);
    }

    public ValidationState GetStateOfInputs()
    {
      // && binds tighter than ||, so OptionValue is required only for non-EditBox options; for
      // example, Motor set, Option an EditBox and OptionValue null gives Valid.
      if (this.Motor == null || this.Option == null || this.Option.RenderType != RenderTypes.EditBox && this.OptionValue == null)
        return ValidationState.NotValid;
      return ValidationState.Valid;
    }

    public void SetSearchServiceState(SearchServiceState state) => this.State = state;

    public void SetSearchServiceProgress(int progress)
    {
    }

    public virtual void SetSearchServiceResult(ChangeConfigurationResult result)
    {
      // The result is stored and ResultChanged raised even for a null result or a missing motor;
      // only the save is skipped.
      this.Result = result;
      if (this.Motor == null || result == null)
        return;
      this.Motor.SaveChangedConfiguration(result.Configuration);
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
      // Only the first container whose ObjectId equals this axis's Id is used; with none, null
      // reaches HandleAxisChanges, which returns.
      this.HandleAxisChanges(notifications.FirstOrDefault<OccurredNotifications>((Func<OccurredNotifications, bool>) (notificationContainer => notificationContainer.ObjectId == this.Axis.Id)));
    }

    private void HandleAxisChanges(OccurredNotifications occurredNotifications)
    {
      if (occurredNotifications == null)
        return;
      if (occurredNotifications.GetNotificationIds().Contains(20001))
        this.OnMotorCreatedOrRemoved();
    }

    public void RaiseSelectionChanged(IOption affectedOption, IOptionValue changedOption)
    {
      // Stored without checks; null values are reported as NotValid by GetStateOfInputs.
      this.Option = affectedOption;
      this.OptionValue = changedOption;
      this.InputChanged?.Invoke((object) this, EventArgs.Empty);
    }
  }
}
