/*
 * Shows, hides and checks named modules inside named regions, lists a region's active entries, and
 * raises RegionChanged when a region changes.
 */
namespace Cyravex.Base.Prism.SelectionTool.Services
{
    using System;
    using System.Collections.Generic;

    public interface IRegionService
    {
        IEnumerable<string> GetActive(string regionName);

        void HideModule(string moduleName, string regionName);

        bool IsModuleVisible(string moduleName, string regionName);

        void ShowModule(string moduleName, string regionName);

        event EventHandler<RegionChangedEventArgs> RegionChanged;
    }
}
