/*
 * Keeps a base-type list in step with a line-module suitable-solutions strategy. Initialize
 * subscribes to three strategy events before calling the base, and Deinitialize unsubscribes them
 * before the base teardown. A result change replaces FindSuitableSolutionsResult, a
 * parallel-connection change copies the strategy's count into NumberOfParallelConnections, and a
 * filter-count change is forwarded as ActiveFilterCount. Each use casts the strategy to
 * LineModuleSuitableSolutionsControllerStrategy, so the injected strategy is expected to be of
 * that type.
 */
using System;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Desktop.Converter.UI.Backend.Common.ControllerStrategies;
using Desktop.Converter.UI.Backend.Common.Models;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies;
using Shared.Converter.ApplicationServices.LineModule.SS_FindSuitableLineModules;

namespace Desktop.Converter.UI.Backend.LineModule.Controllers;

public class LineModuleBaseTypeListController : BaseBaseTypeListController
{
    public event EventHandler ActiveFilterCount;
    public int NumberOfParallelConnections { get; private set; }

    public LineModuleBaseTypeListController(BaseSuitableSolutionsControllerStrategy controllerStrategy) : base(controllerStrategy)
    {
        // Starts with an empty result, so the list has something to read before the strategy first
        // reports.
        FindSuitableSolutionsResult = new FindSuitableLineModulesResult([]);
    }

    public override void Initialize()
    {
        (ControllerStrategy as LineModuleSuitableSolutionsControllerStrategy).ResultChanged += OnSuitableSolutionsResultChanged;
        (ControllerStrategy as LineModuleSuitableSolutionsControllerStrategy).ParallelConnectionsChanged += OnParallelConnectionsChanged;
        (ControllerStrategy as LineModuleSuitableSolutionsControllerStrategy).ActiveFilterCountChanged += OnActiveFilterCountChanged;

        // The handlers are attached before the base initializes, so any strategy event raised
        // during base initialization is already handled.
        base.Initialize();
    }

    private void OnParallelConnectionsChanged(object sender, EventArgs e)
    {
        if (ControllerStrategy == null)
        {
            return;
        }

        // The count is copied from the strategy only when it signals a change, so between signals
        // this property holds the last reported value.
        NumberOfParallelConnections = (ControllerStrategy as LineModuleSuitableSolutionsControllerStrategy).NumberOfParallelConnections;
    }

    public override void Deinitialize()
    {
        (ControllerStrategy as LineModuleSuitableSolutionsControllerStrategy).ResultChanged -= OnSuitableSolutionsResultChanged;
        (ControllerStrategy as LineModuleSuitableSolutionsControllerStrategy).ParallelConnectionsChanged -= OnParallelConnectionsChanged;
        (ControllerStrategy as LineModuleSuitableSolutionsControllerStrategy).ActiveFilterCountChanged -= OnActiveFilterCountChanged;
        base.Deinitialize();
    }

    protected override void OnSuitableSolutionsResultChanged(object sender, EventArgs e)
    {
        if (ControllerStrategy == null)
        {
            return;
        }

        FindSuitableSolutionsResult = (ControllerStrategy as LineModuleSuitableSolutionsControllerStrategy).Result;
    }

    private void OnActiveFilterCountChanged(object sender, EventArgs e)
    {
        // Forwarded with this controller as sender and empty args, so the handler must fetch the
        // filter count itself.
        ActiveFilterCount?.Invoke(this, EventArgs.Empty);
    }
    
    /// <summary>
    /// Empty override: this list updates no navigation information.
    /// </summary>
    protected override void UpdateNavigationInformation()
    {
        
    }
}
