/*
 * Exposes the 24 V consumer groups computed for one DC link, renaming each non-empty group with a
 * numbered, translated label. It also exposes the name of the multi-axis group that contains the
 * DC link. Results arrive through the strategy's ResultChanged event. Name changes of the parent
 * multi-axis group come through the change observer and are forwarded as
 * MultiAxisGroupNameChanged. Initialize attaches both listeners before starting the state machine,
 * and Deinitialize removes them and deinitializes it.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainServices.DcLink24V;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Multiaxis.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Desktop.DCLink.UI.Backend.DcLink24V;

public sealed class Tst24VController : ITst24VController, IChangeNotifiable
{
    private readonly IControllerStrategyWithResult<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult> _controllerStrategy;
    private readonly IChangeObserver _changeObserver;
    private readonly IControllerStateMachine _controllerStateMachine;
    private readonly ISizerGlobalization _globalization;
    private readonly IMultiAxis _parentMultiAxisGroup;

    /// <summary>
    /// Starts as Empty so Consumers is never a default ImmutableArray before the first result.
    /// </summary>
    private ImmutableArray<DcLink24VConsumer> _consumers = ImmutableArray<DcLink24VConsumer>.Empty;

    public ImmutableArray<DcLink24VConsumer> Consumers
    {
        get => _consumers;
        private set
        {
            _consumers = value;
            // Every assignment raises ConsumersChanged, even when the content is equal.
            ConsumersChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public string MultiAxisGroupName => _parentMultiAxisGroup.Name;

    public event EventHandler? ConsumersChanged;

    public event EventHandler? MultiAxisGroupNameChanged;


    public Tst24VController(
        IControllerStateMachine controllerStateMachine,
        IControllerStrategyWithResult<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult> controllerStrategy,
        IDCLink dcLink,
        IProject project,
        IChangeObserver changeObserver,
        ISizerGlobalization globalization)
    {
        _controllerStateMachine = controllerStateMachine;
        _controllerStrategy = controllerStrategy;
        _globalization = globalization;
        _changeObserver = changeObserver;

        // Resolved once here; MultiAxisGroupName reads the current name from this instance on each
        // access.
        _parentMultiAxisGroup = project.GetMultiAxisByChildGroupReq(dcLink.Id);
    }

    public void Initialize()
    {
        _changeObserver.Register(this, _parentMultiAxisGroup.Id, [(int)Tst24VChangedId.TestObjectNameChanged]);
        _controllerStrategy.ResultChanged += OnResultChanged;

        // Listeners are attached first so a result produced while the state machine initializes
        // reaches OnResultChanged.
        _controllerStateMachine.Initialize();
    }

    public void Deinitialize()
    {
        _changeObserver.UnRegisterAll(this);
        _controllerStrategy.ResultChanged -= OnResultChanged;

        _controllerStateMachine.Deinitialize();
    }

    private void OnResultChanged(object? sender, EventArgs e)
    {
        // The lambda captures this counter, so numbering runs across non-empty groups only.
        var groupIndex = 0;

        Consumers = _controllerStrategy.Result.Consumers.Select(x =>
        {
            // Empty groups keep their existing name and consume no number.
            if (x.Items.Length == 0)
            {
                return x;
            }

            // "{0}" in the translated pattern becomes the 1-based position among non-empty groups.
            // For example, groups [empty, 3 items, 1 item] become unchanged, 1 and 2.
            return x with { Name = _globalization.GetTranslatedText("Sizer_ID_DcLink_DcLink24V_GroupName", true).Replace("{0}", (++groupIndex).ToString()) };
        }).ToImmutableArray();
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Any notification raises the event. The only registration made is for
        // TestObjectNameChanged on the parent group.
        MultiAxisGroupNameChanged?.Invoke(this, EventArgs.Empty);
    }
}
