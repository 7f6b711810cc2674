/*
 * Supplies the motor / frequency-converter combination validation with input for one axis and
 * stores its outcome on the axis. Subscriptions are kept in two layers: fixed notification sets
 * registered on the axis id, and sets registered on the ids of the motor and converter currently
 * on the axis. When a motor or converter created-or-removed notification arrives, Notify drops the
 * old device subscription and registers on the current device before raising InputChanged, so
 * device-level changes keep being seen after a swap. GetInputData then builds input from
 * factory-created motor and converter data plus the series id of the assigned line module.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;

using Shared.Axis.ApplicationServices.VS_ValidateProductSeriesCombination;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Axis.Infrastructure.Broker.ValidateMotorFreqConvCombination;
[ExcludeFromCodeCoverage]
public class ValidateMotorFreqConvCombinationBrokerStrategy : IBrokerStrategy<ValidateProductSeriesCombinationInput, ValidateProductSeriesCombinationResult>, IChangeNotifiable
{
    private readonly IProject _project;
    private readonly IAxis _axis;
    private readonly IMotorDataProviderForAxisFactory _motorDataProviderFactory;
    private readonly IConverterForAxisFactory _converterForAxisFactory;
    private readonly IChangeObserver _changeObserver;

    /// <summary>
    /// The code sets are kept apart because Notify checks the created-or-removed sets on their own;
    /// the motor and converter sets are registered on device ids, the others on the axis id.
    /// </summary>
    private readonly HashSet<int> _portfolioNotifications = new()
    {
            20116,
    };

    private readonly HashSet<int> _motorCreatedOrRemovedNotifications = new()
    {
            20001, 20013,
    };
    private readonly HashSet<int> _motorNotifications = new()
    {
            30000, 31000,
    };

    private readonly HashSet<int> _converterCreatedOrRemovedNotifications = new()
    {
            20005
    };
    private readonly HashSet<int> _combiNotifications = new()
    {
            20017, 20018
    };
    private readonly HashSet<int> _converterNotifications = new()
    {
            40003
    };

    /// <summary>
    /// Ids of the devices currently subscribed to; null or blank means no device subscription
    /// exists.
    /// </summary>
    private string? _motorId;
    private string? _converterId;

    public event EventHandler InputChanged;

    public ValidateMotorFreqConvCombinationBrokerStrategy(IProject project, IAxis axis, IMotorDataProviderForAxisFactory motorDataProviderFactory, IConverterForAxisFactory converterForAxisFactory, IChangeObserver changeObserver)
    {
        _project = project;
        _axis = axis;
        _motorDataProviderFactory = motorDataProviderFactory;
        _converterForAxisFactory = converterForAxisFactory;
        _changeObserver = changeObserver;
    }

    public void RegisterForEvents()
    {
        _changeObserver.Register(this, _axis.Id, _motorCreatedOrRemovedNotifications);
        RegisterMotor();

        _changeObserver.Register(this, _axis.Id, _converterCreatedOrRemovedNotifications);
        RegisterConverter();

        _changeObserver.Register(this, _axis.Id, _combiNotifications);
        _changeObserver.Register(this, _axis.Id, _portfolioNotifications);

    }

    public void UnregisterFromEvents()
    {
        _changeObserver.UnRegisterAll(this);
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // If both created-or-removed sets match in one batch, both devices are re-registered;
        // InputChanged is raised for every batch, whether or not anything matched.
        if (notifications.ContainsAnyNotifications(_motorCreatedOrRemovedNotifications))
        {
            UnregisterMotor();
            RegisterMotor();
        }

        if (notifications.ContainsAnyNotifications(_converterCreatedOrRemovedNotifications))
        {
            UnRegisterConverter();
            RegisterConverter();
        }

        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    public ValidateProductSeriesCombinationInput GetInputData()
    {
        IMotorDataProviderForAxis motorData = _motorDataProviderFactory.Create(_axis.Id);
        IConverterDataForAxis converterData = _converterForAxisFactory.GetConverterDataForAxis(_axis.Id);
        var lineModuleSeriesId = GetLineModuleSeriesId();
        return new ValidateProductSeriesCombinationInput(converterData, motorData, lineModuleSeriesId);
    }
    public bool IsCalculationNecessary()
    {
        return _axis is not null;
    }

    public ValidationState GetStateOfInputs()
    {
        // With no axis this falls back to Done; otherwise the inputs take the validation state
        // stored for calculated voltages.
        return _axis?.GetPortfolioSettings().GetValidationStateForCalculatedVoltages() ?? ValidationState.Done;
    }

    public void SetValidationResult(ValidateProductSeriesCombinationResult result)
    {
        // Only the rotary-motor combination flag of the result is stored on the axis.
        _axis?.SetMotorFreqConvCombinationValidationResult(result.OK_RotaryMotorFrequencyConverterCombination);
    }

    public void DeleteValidationResult()
    {
        _axis?.DeleteMotorFreqConvCombinationValidationResult();
    }

    public void DeleteValidationState()
    {
    }

    public void SetValidationState(ValidationState validationState)
    {
        _axis?.SetMotorFreqConvCombinationValidationState(validationState);
    }

    private void UnregisterMotor()
    {
        // Nothing was subscribed for a blank id, so there is nothing to remove.
        if (string.IsNullOrWhiteSpace(_motorId)) return;

        _changeObserver.UnRegister(this, _motorId);
        _motorId = null;
    }

    private void RegisterMotor()
    {
        // The id is stored even when blank, which makes a later UnregisterMotor a no-op.
        _motorId = _axis.GetMotorId();
        if (!string.IsNullOrWhiteSpace(_motorId))
        {
            _changeObserver.Register(this, _motorId, _motorNotifications);
        }
    }

    private void RegisterConverter()
    {
        // A missing converter yields an empty id, which skips the subscription.
        _converterId = _axis.GetFrequencyConverter()?.Id ?? string.Empty;
        if (!string.IsNullOrWhiteSpace(_converterId))
        {
            _changeObserver.Register(this, _converterId, _converterNotifications);
        }
    }

    private void UnRegisterConverter()
    {
        if (string.IsNullOrWhiteSpace(_converterId)) return;
        _changeObserver.UnRegister(this, _converterId);
        _converterId = null;
    }

    private int? GetLineModuleSeriesId()
    {
        // With no assigned line module, the result is null. Otherwise, the DC link holding that
        // device is looked up, and the selected base type series id of the line module is
        // returned, or null if that lookup yields no module.
        var lineModuleId = _axis.GetAssignedLineModuleId();
        if (string.IsNullOrWhiteSpace(lineModuleId))
        {
            return null;
        }

        return _project.GetDCLinkByDevice(lineModuleId).GetLineModuleById(lineModuleId)?.GetSelectedBaseTypeSeriesId();
    }
}
