/*
 * Presents the 24 V consumer groups held by an IConsumerGroupsForCe24VController and routes user
 * actions on them back to that controller. Initialize subscribes to the controller's events before
 * calling the controller's Initialize. Each OnChanged rebuilds Groups from scratch, numbering the
 * models from 1 and wiring their events to controller calls that move consumers, change additional
 * consumption or delete groups. The add and reset commands only call the controller; Groups itself
 * is modified only in the OnChanged handler. Deinitialize removes both subscriptions and then
 * deinitializes the controller.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;

using Desktop.CE.UI.Backend.ControlElectronicsControllers;
using Desktop.CE.UI.Backend.Models;
using Desktop.Common.UI.Frontend;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlElectronics
{
    public sealed class ConsumerGroupForCe24VViewModel : BindableBase, IViewModel
    {
        private readonly IConsumerGroupsForCe24VController _controller;

        public ConsumerGroupForCe24VViewModel(IConsumerGroupsForCe24VController controller)
        {
            _controller = controller;
            Groups = new ObservableCollection<ConsumerGroupForCe24VModel>();
            AddNewGroupCommand = new DelegateCommand(OnAddNewGroupExecute);
            ResetCommand = new DelegateCommand(OnResetExecute);
        }

        public ICommand AddNewGroupCommand { get; }

        public ICommand ResetCommand { get; }

        public ObservableCollection<ConsumerGroupForCe24VModel> Groups { get; }

        public string MultiAxisGroupName => _controller.ParentMultiAxisGroupName;

        public void Initialize()
        {
            // Subscribing before _controller.Initialize() lets a change raised during
            // initialization populate Groups.
            _controller.OnChanged += HandleOnChanged;
            _controller.OnMultiAxisGroupNameChanged += HandleOnMultiAxisGroupNameChanged;
            _controller.Initialize();
        }

        public void Deinitialize()
        {
            _controller.OnChanged -= HandleOnChanged;
            _controller.OnMultiAxisGroupNameChanged -= HandleOnMultiAxisGroupNameChanged;
            _controller.Deinitialize();
        }

        private void HandleOnChanged(object sender, System.EventArgs e)
        {
            // Clearing first makes Groups mirror the controller's current list, in the
            // controller's order.
            Groups.Clear();

            // Display number that counts from 1: the first group gets 1 and the third gets 3.
            var i = 1;
            foreach (var ConsumerGroup in _controller.Groups)
            {
                var groupModel = new ConsumerGroupForCe24VModel(ConsumerGroup, i);
                groupModel.OnAdditionalConsumptionChanged += ConsumerGroup_OnAdditionalConsumptionChanged;
                groupModel.OnConsumerGroupDeleted += ConsumerGroup_OnConsumerGroupDeleted;
                groupModel.OnConsumerMoved += ConsumerGroup_OnConsumerMoved;
                // Deletion is offered only when more than one group exists, so the last remaining
                // group cannot be deleted from here.
                groupModel.DeleteEnabled = _controller.Groups.Count > 1;

                Groups.Add(groupModel);

                i++;
            }
        }

        private void HandleOnMultiAxisGroupNameChanged(object sender, System.EventArgs e)
        {
            OnPropertyChanged(nameof(MultiAxisGroupName));
        }

        private void ConsumerGroup_OnConsumerMoved(object sender, ConsumerGroupElement consumer)
        {
            // The target of the move is the group model that raised the event, identified by its
            // ArticleId.
            var model = sender as ConsumerGroupForCe24VModel;
            _controller.MoveConsumerToConsumerGroup(model.ArticleId, consumer.Id);
        }

        private void ConsumerGroup_OnAdditionalConsumptionChanged(object sender, System.EventArgs e)
        {
            var model = sender as ConsumerGroupForCe24VModel;
            _controller.UpdateAdditionalConsumption(model.ArticleId, model.AdditionalConsumption);
        }

        private void ConsumerGroup_OnConsumerGroupDeleted(object sender, System.EventArgs e)
        {
            // Here the sender is expected to be a string rather than a model; a sender that is not
            // a string reaches the controller as null.
            _controller.DeleteConsumerGroup(sender as string);
        }

        private void OnAddNewGroupExecute()
        {
            _controller.CreateConsumerGroup();
        }

        private void OnResetExecute()
        {
            _controller.ResetConsumerGroups();
        }
    }
}
