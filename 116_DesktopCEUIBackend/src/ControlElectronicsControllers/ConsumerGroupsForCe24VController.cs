/*
 * Presents the 24V consumer groups of a control electronics unit to the UI and forwards every edit
 * to the 24V adapter. Edits do not touch Groups directly: the list is refilled only when the
 * injected strategy reports a new service result, after which OnChanged fires. The parent
 * multi-axis group is resolved once at construction and watched through the change observer, so
 * its notifications raise OnMultiAxisGroupNameChanged. Initialize and Deinitialize pair the
 * observer registration, the result subscription and the state machine lifecycle.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.CE.ApplicationServices.SS_ConsumerGroupConsumptions;
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;

namespace Desktop.CE.UI.Backend.ControlElectronicsControllers
{
    public sealed class ConsumerGroupsForCe24VController : IConsumerGroupsForCe24VController, IChangeNotifiable
    {
        private readonly IControllerStrategyWithResult<ConsumerGroupConsumptionsInput, ConsumerGroupConsumptionsResult>
            _controllerStrategy;

        private readonly IControllerStateMachine _controllerStateMachine;

        private readonly IControlElectronics24V _controlElectronics24V;
        private readonly IChangeObserver _changeObserver;
        /// <summary>
        /// Found from the 24V unit's ParentId in the constructor and not looked up again.
        /// </summary>
        private readonly Shared.Multiaxis.Adapter.Interfaces.IMultiAxis _parentMultiAxisGroup;

        public event EventHandler OnChanged;
        public event EventHandler OnMultiAxisGroupNameChanged;

        public string ParentMultiAxisGroupName => _parentMultiAxisGroup.Name;

        /// <summary>
        /// The same list instance is cleared and refilled, so holders of this reference see each
        /// new result.
        /// </summary>
        public IList<ConsumerGroupForCe24V> Groups { get; private set; } = new List<ConsumerGroupForCe24V>();

        public ConsumerGroupsForCe24VController(
            IControllerStrategyWithResult<ConsumerGroupConsumptionsInput, ConsumerGroupConsumptionsResult>
                controllerStrategy,
            IControllerStateMachine controllerStateMachine,
            IControlElectronics24V controlElectronics24V, IProject project, IChangeObserver changeObserver)
        {
            _controllerStrategy = controllerStrategy;
            _controllerStateMachine = controllerStateMachine;
            _controlElectronics24V = controlElectronics24V;
            _changeObserver = changeObserver;
            _parentMultiAxisGroup = project.GetMultiAxisByChildGroupReq(_controlElectronics24V.ParentId);
        }

        public void Initialize()
        {
            // A single notification code watched on the parent multi-axis group.
            _changeObserver.Register(this, _parentMultiAxisGroup.Id, new HashSet<int> { 25001 });
            _controllerStrategy.ResultChanged += OnResultChanged;
            _controllerStateMachine.Initialize();
        }

        public void Deinitialize()
        {
            _changeObserver.UnRegisterAll(this);
            _controllerStrategy.ResultChanged -= OnResultChanged;
            _controllerStateMachine.Deinitialize();
        }

        /// <summary>
        /// The new value appears in Groups only after the service reports a new result.
        /// </summary>
        public void UpdateAdditionalConsumption(string articleId, NumericInputValue additionalConsumption)
        {
            _controlElectronics24V.ModifyConsumerGroup(articleId, additionalConsumption);
        }

        public void CreateConsumerGroup()
        {
            _controlElectronics24V.CreateConsumerGroup();
        }

        public void ResetConsumerGroups()
        {
            _controlElectronics24V.ResetConsumerGroups();
        }

        /// <summary>
        /// Replaces the list's content with the latest result, then notifies listeners.
        /// </summary>
        private void OnResultChanged(object sender, EventArgs args)
        {
            Groups.Clear();

            foreach (var result in _controllerStrategy.Result.ConsumerGroupsForCe24V)
            {
                Groups.Add(result);
            }
            OnChanged?.Invoke(this, EventArgs.Empty);
        }

        public void DeleteConsumerGroup(string articleId)
        {
            _controlElectronics24V.DeleteConsumerGroup(articleId);
        }

        public void MoveConsumerToConsumerGroup(string articleId, string consumerId)
        {
            _controlElectronics24V.MoveConsumerToConsumerGroup(articleId, consumerId);
        }

        /// <summary>
        /// Every notification is treated as a name change; the set is not inspected.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            OnMultiAxisGroupNameChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
