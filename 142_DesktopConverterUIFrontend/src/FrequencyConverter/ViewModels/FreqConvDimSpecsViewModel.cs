using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels
{
    /// <summary>
    /// Specialized class implementing the dimensioning specifications for the frequency converter.
    /// </summary>
    public class FreqConvDimSpecsViewModel : BaseDimSpecsViewModel
    {
        private readonly IAxis _axis;
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="changeObserver">Framework provided observer handling data changes.</param>        
        /// <param name="axis">The current axis.</param>
        public FreqConvDimSpecsViewModel(IChangeObserver changeObserver,
            IAxis axis)
            : base(new FreqConvDimSpecsController(changeObserver, axis))
        {
            _axis = axis;

            RefreshSpecs();
        }

        private void RefreshSpecs()
        {
            // A missing load adapter or load group is treated as having no load types, which hides
            // the IGBT service life.
            ILoadGroup loadGroup = _axis.GetLoadAdapter()?.GetLoadGroup();
            bool hasSpindle = loadGroup != null ? loadGroup.HasSpindleWithLoadPointsLoadType() : false;

            // IGBT service life is shown only for load-cycle or mechanical-system loads, and never
            // when a spindle with load points is present. Example: load cycle with no spindle
            // gives visible; load cycle with a spindle gives hidden.
            IsIGBTServiceLifeVisible = ((loadGroup != null && loadGroup.HasLoadCycleLoadType()) || (loadGroup != null && loadGroup.HasMechanicalSystemLoadType())) && !(hasSpindle);

        }

        /// <summary>
        /// Viewmodel lifecylce method. Call this method before accessing property values.
        /// </summary>
        public override void Initialize()
        {
            // Subscribed before base initialization so a change raised during it already refreshes
            // the visibility.
            Controller.DimSpecsChanged += OnDimSpecsChanged;
            base.Initialize();
        }

        /// <summary>
        /// Handles changes of selected dimensioning specifications in view. 
        /// </summary>
        protected override void OnDimSpecsChanged(object sender, System.EventArgs e)
        {
            base.OnDimSpecsChanged(sender, e);
            // The base handler runs first, so visibility is recomputed against the updated
            // specifications.
            RefreshSpecs();
        }
    }
}
