/*
 * Builds the providers search input from the project: one single-axis entry for each axis that has
 * one of two drive types and a frequency converter, and one multi-axis entry for each control unit
 * in tree order. It registers with the change observer for notification codes on the project group
 * id and on each converter id, and any incoming notification raises an input change.
 * Object-existence entries for converters add or remove converter registrations. Results and
 * search states are republished through ResultChanged and ServiceStateChanged.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqProviders;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqProviders.Input;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.DQ.UI.Backend.ControllerContext;

public sealed class GetDriveCliqProvidersControllerStrategy : DQControllerStrategy<GetDriveCliqProvidersInput, GetDriveCliqProvidersResult>,
    IGetDriveCliqProvidersControllerStrategy, IChangeNotifiable
{
    private readonly IProject _project;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
    private readonly ISizerGlobalization _globalization;
    private readonly IChangeObserver _changeObserver;
    /// <summary>
    /// The three code sets are passed as they are to the change observer; the first two are
    /// registered on the project group id and the third on each frequency converter id.
    /// </summary>
    private readonly HashSet<int> _projectNotifications = [15015];
    private readonly HashSet<int> _ceNotifications = [15000, 15002, 15004];
    private readonly HashSet<int> _freqConvNotifications = [40005, 40003, 40011];

    private GetDriveCliqProvidersResult _serviceResult;
    public GetDriveCliqProvidersResult ServiceResult
    {
        get => _serviceResult;
        private set
        {
            _serviceResult = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    public event EventHandler ResultChanged;
    public event EventHandler<SearchServiceState> ServiceStateChanged;

    public GetDriveCliqProvidersControllerStrategy(IProject project, IConfigInputBuilderFactory configInputBuilderFactory, 
        ISizerGlobalization globalization, IChangeObserver changeObserver)
    {
        _project = project;
        _configInputBuilderFactory = configInputBuilderFactory;
        _globalization = globalization;
        _changeObserver = changeObserver;
    }

    public override void RegisterForEvents()
    {
        _changeObserver.Register(this, _project.GetProjectGroupId(), _projectNotifications);
        _changeObserver.Register(this, _project.GetProjectGroupId(), _ceNotifications);

        // Only converters present now are registered here; converters created later are registered
        // in Notify.
        IEnumerable<IAxis> axes = _project.GetAxes();
        foreach (IAxis axis in axes)
        {
            string freqConvId = axis.GetFrequencyConverter()?.Id;
            // Axes without a converter, or whose converter id is null or empty, get no converter
            // registration.
            if (!string.IsNullOrEmpty(freqConvId))
                _changeObserver.Register(this, freqConvId, _freqConvNotifications);
        }
    }

    public override void UnregisterFromEvents()
    {
        // One call drops the group registrations and every converter registration, including those
        // added later in Notify.
        _changeObserver.UnRegisterAll(this);
    }

    public override GetDriveCliqProvidersInput GetInputData()
    {
        // ToArray runs the lazy queries right away, so the input is a snapshot of the project
        // taken at this call.
        return new GetDriveCliqProvidersInput
        {
            SingleAxisInputs = GetSingleAxisInputs().ToArray(),
            MultiAxisInputs = GetMultiAxisInputs().ToArray()
        };
    }

    public override void SetSearchServiceState(SearchServiceState state)
    {
        // The base class records the state first, and only then are listeners told.
        base.SetSearchServiceState(state);

        ServiceStateChanged?.Invoke(this, state);
    }

    public override void SetSearchServiceResult(GetDriveCliqProvidersResult result)
    {
        ServiceResult = result;
    }

    private IEnumerable<SingleAxisInput> GetSingleAxisInputs()
    {
        // The converter null check lets the projection call GetFrequencyConverter().Id without a
        // guard, and ordering by axis name makes the list order stable.
        return _project.GetAxes()
            .Where(axis => IsDcPwmAxisDriveType(axis.GetPortfolioSettings().GetAxisDriveType())
                && axis.GetFrequencyConverter() != null)
            .OrderBy(axis => axis.Name)
            .Select(axis => new SingleAxisInput
            {
                AxisProjectPath = GetAxisNameWithPath(axis),
                FreqConvId = axis.GetFrequencyConverter().Id,
                FreqConvSeriesId = axis.GetFrequencyConverter().GetSelectedBaseTypeSeriesId(),
                FreqConvConfigInputBuilder = _configInputBuilderFactory.GetFreqConvInputBuilder(axis.Id, null, _globalization.GetCurrentCulture())
            });
    }

    private IEnumerable<MultiAxisInput> GetMultiAxisInputs()
    {
        return _project.ControlElectronics
            .GetControlUnitsInTreeOrder()
            .Select(cu => new MultiAxisInput
            {
                CuId = cu.Id,
                CuProjectRepresentationPath = cu.ProjectRepresentationPath
            });
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Only object-existence entries under code 20003 are handled, but RaiseInputChanged runs
        // after every notification, even when there are no such entries.
        IEnumerable<ObjectExistenceEntry> freqConvEntries = notifications.CollectObjectExistenceEntries(20003);
        foreach (ObjectExistenceEntry entry in freqConvEntries)
        {
            HandleForFrequencyConverterEvents(entry);
        }

        RaiseInputChanged();
    }

    private void HandleForFrequencyConverterEvents(ObjectExistenceEntry entry)
    {
        // Change types other than Created and Deleted leave the registrations unchanged.
        if (entry.ChangeType.Equals(ObjectChangeType.Created))
            _changeObserver.Register(this, entry.ChangedObjectId, _freqConvNotifications);
        else if (entry.ChangeType.Equals(ObjectChangeType.Deleted))
            _changeObserver.UnRegister(this, entry.ChangedObjectId, _freqConvNotifications);
    }

    private static string GetAxisNameWithPath(IReadOnlyAxis axis)
    {
        List<string> pathNames = [.. axis.GetGroupPathNames().Skip(1)];
        pathNames.Add(axis.Name);
        return string.Join(" > ", pathNames);
    }

    internal static bool IsDcPwmAxisDriveType(AxisDriveType driveType)
    {
        // The low-voltage single axes: the PWM converter (SingleAxis) and the DC-coupled one (CoupledSingleAxis).
        return driveType == AxisDriveType.CoupledSingleAxis || driveType == AxisDriveType.SingleAxis;
    }
}
