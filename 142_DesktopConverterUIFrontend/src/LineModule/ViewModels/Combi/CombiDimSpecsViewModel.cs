/*
 * Keeps a checkbox for considering low IGBT output frequency in step with a
 * CombiDimSpecsController. Toggling the box pushes the value to the controller, and the
 * controller's DimSpecsChanged event pulls the value back, expands the panel when it is set and
 * reports changed assignment input.
 */
using System;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.LineModule.Controllers.Combi;
using JetBrains.Annotations;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels.Combi
{
    public class CombiDimSpecsViewModel : BindableBase, IViewModel
    {

        #region FIELDS

        private readonly CombiDimSpecsController _controller;
        private readonly AssignmentController _assignmentController;
        #endregion
        #region PROPERTIES

        private bool _isIGBTLowOutputFreqChecked;
        public bool IsIGBTLowOutputFreqChecked
        {
            get
            {
                return _isIGBTLowOutputFreqChecked;
            }
            set
            {
                // SetProperty returns true only on a real change, so setting the same value again
                // sends nothing to the controller.
                if (SetProperty(ref _isIGBTLowOutputFreqChecked, value))
                {
                    UpdateDimSpecs();
                }
            }
        }

        public bool IsDimSpecsExpanded
        {
            get { return _isDimSpecsExpanded; }
            set { SetProperty(ref _isDimSpecsExpanded, value); }
        }
        private bool _isDimSpecsExpanded = true;

        #endregion

        public CombiDimSpecsViewModel([NotNull] CombiDimSpecsController controller, [NotNull] AssignmentController assignmentController)
        {
            _controller = controller;
            _assignmentController = assignmentController;

            // The field starts as true, so this assignment raises a change notification for the
            // collapse.
            IsDimSpecsExpanded = false; //Always collapsed on startup
        }

        #region METHODS

        private void UpdateDimSpecs()
        {
            _controller.SetDimSpecs(_isIGBTLowOutputFreqChecked);
        }

        protected virtual void OnDimSpecsChanged(object sender, EventArgs e)
        {
            RefreshDimSpecs();
            _assignmentController.NotifyAssignmentInputChanged();
        }

        private void RefreshDimSpecs()
        {
            // Returning on equal values stops the round trip. Setting the property below calls
            // SetDimSpecs with the controller's own value, and any later DimSpecsChanged finds the
            // two values equal.
            if (_controller.ConsiderLowOutputFrequency == _isIGBTLowOutputFreqChecked)
                return;

            IsIGBTLowOutputFreqChecked = _controller.ConsiderLowOutputFrequency;
            // Checking the box expands the panel, but unchecking it never collapses the panel.
            IsDimSpecsExpanded = _isDimSpecsExpanded || _isIGBTLowOutputFreqChecked;
        }

        public virtual void Initialize()
        {
            // Subscribing before the controller's Initialize lets any DimSpecsChanged it raises
            // reach this view model, and RefreshDimSpecs then syncs the starting value.
            _controller.DimSpecsChanged += OnDimSpecsChanged;
            _controller.Initialize();
            RefreshDimSpecs();
        }

        public virtual void Deinitialize()
        {
            _controller.DimSpecsChanged -= OnDimSpecsChanged;
            _controller.Deinitialize();
        }

        #endregion
    }
}
