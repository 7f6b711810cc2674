/*
 * Shows the dimensioning specifications of a motor module and decides from the axis's load group
 * whether the IGBT service-life entry is visible. The base class receives a
 * MotorModuleDimSpecsController built from the observer and axis. The visibility is computed once
 * in the constructor and again after each DimSpecsChanged.
 */
using System;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.MotorModule.Controllers;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Frontend.MotorModule.ViewModels
{
    public class MotorModuleDimSpecsViewModel : BaseDimSpecsViewModel
    {
        private readonly IAxis _axis;

        public MotorModuleDimSpecsViewModel(IChangeObserver changeObserver, IAxis axis) 
            : base(new MotorModuleDimSpecsController(changeObserver, axis))
        {
            _axis = axis;

            RefreshSpecs();
        }

        private void RefreshSpecs()
        {
            // With no load adapter or load group, both load-type checks yield false and the entry
            // stays hidden.
            var loadGroup = _axis.GetLoadAdapter()?.GetLoadGroup();
            var isSpindleGroup = loadGroup?.HasSpindleWithLoadPointsLoadType() ?? false;

            // Example: a group with a load-cycle type shows the entry, but the same group that
            // also has a spindle-with-load-points type hides it.
            IsIGBTServiceLifeVisible =
                (loadGroup?.HasLoadCycleLoadType() == true || loadGroup?.HasMechanicalSystemLoadType() == true)
                && !isSpindleGroup;
        }

        public override void Initialize()
        {
            // Attached before base.Initialize runs, so changes raised during base initialization
            // also reach the override.
            Controller.DimSpecsChanged += OnDimSpecsChanged;
            base.Initialize();
        }

        protected override void OnDimSpecsChanged(object sender, EventArgs e)
        {
            base.OnDimSpecsChanged(sender, e);
            RefreshSpecs();
        }
    }
}
