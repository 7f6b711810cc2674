/*
 * Fetches developer details for a frequency-converter product data id with a synchronous service
 * call. Each result, or its absence, is wrapped in a DeveloperInfoInformation snapshot and
 * announced through DeveloperInfoInformationsChanged. Data is loaded on Initialize and again on
 * every change notification. Notifications arrive only when the axis already had a converter at
 * initialization time.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_DEV_GetDetails4Developer;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;

public class DeveloperInfoController : IController, IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver;
    private readonly IReadOnlyAxis _axis;
    private readonly ISS_DEV_GetDetails4Developer _getDetails4DeveloperService;

    private DeveloperInfoInformation? _developerInfoInformation;
    public event EventHandler? DeveloperInfoInformationsChanged;

    /// <summary>
    /// Notification ids registered against the converter's id in Initialize.
    /// </summary>
    private readonly HashSet<int> _converterEvents =
    [
        40003
    ];

    public bool CalculationRequired { get; set; } = true;

    public DeveloperInfoController(IChangeObserver changeObserver, ISS_DEV_GetDetails4Developer getDetails4DeveloperService, IReadOnlyAxis axis)
    {
        _changeObserver = changeObserver;
        _axis = axis;
        _getDetails4DeveloperService = getDetails4DeveloperService;
    }

    public DeveloperInfoInformation? DeveloperInfoInformation
    {
        get => _developerInfoInformation;
        // Raises the event on every assignment, even with an equal value, so each reload notifies
        // listeners.
        private set
        {
            _developerInfoInformation = value;
            DeveloperInfoInformationsChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Read at each reload, so it should be set before Initialize; a null value is passed to the
    /// service unchanged.
    /// </summary>
    public FreqConvProductDataId? DataId { get; set; }

    public void Deinitialize()
    {
        _changeObserver.UnRegisterAll(this);
    }

    public void Initialize()
    {
        // Change listener may only be registered if there is already a converter
        var frequencyConverter = _axis.GetFrequencyConverter();
        if (frequencyConverter != null)
        {
            _changeObserver.Register(this, frequencyConverter.Id, _converterEvents);
        }

        InitData();
    }


    /// <summary>
    /// The notification set is not inspected; any notification triggers a full reload.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        InitData();
    }

    private void InitData()
    {
        var input = new DEV_GetDetails4DeveloperInput(DataId);
        // Blocks until the service answers.
        var result = _getDetails4DeveloperService.RequestSync(input);
        // The call has already finished, so the snapshot is never pending. An error is flagged
        // only when the service returns null.
        var pending = false;
        var error = result == null;

        DeveloperInfoInformation = new DeveloperInfoInformation(pending, error, result);
    }

    /// <summary>
    /// Explicit interface implementation that returns the runtime type of this controller.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}

/// <summary>
/// Immutable snapshot built once per reload; a new instance replaces the old one rather than being
/// changed.
/// </summary>
public class DeveloperInfoInformation
{
    public bool Pending
    {
        get;
    }

    public bool ErrorOccurred
    {
        get;
    }

    public DEV_GetDetails4DeveloperResult? DeveloperInfo
    {
        get;
    }

    public DeveloperInfoInformation(bool pending, bool errorOccurred, DEV_GetDetails4DeveloperResult? developerInfo)
    {
        Pending = pending;
        ErrorOccurred = errorOccurred;
        DeveloperInfo = developerInfo;
    }
}
