/*
 * Shows the frequency limitations of the axis selected in the assignment tree, in a list that is
 * hidden unless an axis node is selected. Node changes arrive through HandleSelectedNodeChange,
 * which passes the axis id, or null, to the controller and refreshes at once. Later
 * SuitabilityUpdated events copy the controller's list into a new BindingList.
 */
using Desktop.CE.UI.Backend.ControlUnitControllers.ControllerInterfaces;
using Desktop.CE.UI.Frontend.Enums;
using Desktop.CE.UI.Frontend.ViewModels.ControlUnit.TreeNodes;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.DataTypes.TreeNodes;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.UI.Backend.Suitability;
using System;
using System.ComponentModel;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit
{
    public class FrequencyLimitationsViewModel : BindableBase, IViewModel
    {

        #region Fields
        private readonly IFrequencyLimitationsController _controller;
        private BindingList<SuitabilityDetail> _frequencyLimitations;
        private bool _frequencyLimitationsVisible;
        #endregion

        #region Properties
        public BindingList<SuitabilityDetail> FrequencyLimitations
        {
            get => _frequencyLimitations;
            private set => SetProperty(ref _frequencyLimitations, value);
        }
        public bool FrequencyLimitationsVisible
        {
            get => _frequencyLimitationsVisible;
            set => SetProperty(ref _frequencyLimitationsVisible, value);
        }
        #endregion

        #region Constructors
        public FrequencyLimitationsViewModel(IFrequencyLimitationsController controller)
        {
            _controller = controller;
            _frequencyLimitations = new BindingList<SuitabilityDetail>();
            // This matches the field's default, so SetProperty raises no change notification here.
            FrequencyLimitationsVisible = false;
        }
        #endregion
        #region Initialization
        public void Initialize()
        {
            _controller.Initialize();
            _controller.SuitabilityUpdated += OnSuitabilityUpdated;
        }
        #endregion Initialization
        #region Deinitialization
        public void Deinitialize()
        {
            _controller.SuitabilityUpdated -= OnSuitabilityUpdated;
            _controller.Deinitialize();
        }
        #endregion Deinitialization
        #region Command Handling

        private void OnSuitabilityUpdated(object sender, EventArgs e)
        {
            // An update can hide the list when it is empty but never shows it; the list becomes
            // visible only when an axis node is selected.
            if (_controller.FrequencyLimitations.Count == 0)
            {
                FrequencyLimitationsVisible = false;
            }
            // A new BindingList copies the controller's items, so the bound list is swapped as a
            // whole rather than edited.
            FrequencyLimitations = new BindingList<SuitabilityDetail>(_controller.FrequencyLimitations);
        }
        public void HandleSelectedNodeChange(NodeViewModel selectedNode)
        {
            OnSelectedNodeChanged(selectedNode);
        }

        private void OnSelectedNodeChanged(NodeViewModel selectedNode)
        {
            if (selectedNode is AssignmentNodeViewModel assignmentNodeViewModel && 
                assignmentNodeViewModel.NodeType == AssignmentNodeType.Axis)
            {
                FrequencyLimitationsVisible = true;
                _controller.SetSelectedAxisId(assignmentNodeViewModel.Id);
                // Refreshes at once instead of waiting for an event. If the axis has no
                // limitations, this hides the panel again right after showing it.
                OnSuitabilityUpdated(this, EventArgs.Empty);
            }
            else
            {
                FrequencyLimitationsVisible = false;
                // Passing null tells the controller that no axis is selected. The current list
                // contents stay as they were.
                _controller.SetSelectedAxisId(null);
            }
        }
        #endregion Command Handling
    }
}
