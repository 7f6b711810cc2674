/*
 * Drives the suitable base-type list for a combi line module. It mirrors the combi strategy's
 * Result into FindSuitableSolutionsResult and forwards the strategy's filter-count changes as
 * ActiveFilterCount. Initialize subscribes before calling the base, and Deinitialize removes the
 * same handlers. The list starts empty until the first result arrives.
 */
using System;
using System.Collections.Generic;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Desktop.Converter.UI.Backend.Common.ControllerStrategies;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies.Combi;
using Shared.Converter.ApplicationServices.LineModule.SS_FindSuitableLineModules;
using Shared.Converter.DomainModel.Common;

namespace Desktop.Converter.UI.Backend.LineModule.Controllers.Combi
{
    public class CombiBaseTypeListController : BaseBaseTypeListController
    {
        public event EventHandler ActiveFilterCount;


        public CombiBaseTypeListController(BaseSuitableSolutionsControllerStrategy controllerStrategy)
            : base(controllerStrategy)
        {
            // Starts with an empty list so the result is never null before the strategy reports.
            FindSuitableSolutionsResult = new FindSuitableLineModulesResult(new List<BaseBaseTypeData>());
        }


        public override void Initialize()
        {
            // The cast throws InvalidCastException if the strategy given to the constructor is not
            // a CombiSuitableSolutionsControllerStrategy.
            var strategy = (CombiSuitableSolutionsControllerStrategy)ControllerStrategy;
            strategy.ResultChanged += OnSuitableSolutionsResultChanged;
            strategy.ActiveFilterCountChanged += OnActiveFilterCountChanged;

            base.Initialize();
        }

        public override void Deinitialize()
        {
            var strategy = (CombiSuitableSolutionsControllerStrategy)ControllerStrategy;
            strategy.ResultChanged -= OnSuitableSolutionsResultChanged;
            strategy.ActiveFilterCountChanged -= OnActiveFilterCountChanged;

            base.Deinitialize();
        }


        protected override void OnSuitableSolutionsResultChanged(object sender, EventArgs e)
        {
            if (ControllerStrategy == null)
                return;
            // Replaces the whole list with the strategy's current Result. The update is skipped
            // when no strategy is set.
            FindSuitableSolutionsResult = ((CombiSuitableSolutionsControllerStrategy)ControllerStrategy).Result;
        }

        private void OnActiveFilterCountChanged(object sender, EventArgs e)
        {
            // The event carries no count, so listeners must read it from elsewhere.
            ActiveFilterCount?.Invoke(this, EventArgs.Empty);
        }

        protected override void UpdateNavigationInformation()
        {
            // do nothing because there is no navigation data in suggested list
        }
    }
}
