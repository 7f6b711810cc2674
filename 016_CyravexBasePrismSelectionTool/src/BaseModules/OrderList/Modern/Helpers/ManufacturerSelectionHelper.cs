/*
 * Counts, reads and stores per-manufacturer data for the articles in a solution graph. GetChildren
 * and HasThirdPartyManufacturer both take the graph's articles, leave out OrderDelta entries, map
 * each article to a ManufacturerInfo and drop articles that have none. SaveManufacturerSelection
 * writes a "Name|Value;" string to the solution's ManufacturerSelection property, and
 * GetManufacturerSelections parses that format back from an OrderListSelectorItem.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.SolutionGraphAbstraction;
using Cyravex.Base.Services;
using Cyravex.Base.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers;

public static class ManufacturerSelectionHelper
{
    /// <summary>
    /// Returns each manufacturer with the number of its articles. Because of the Except step, each
    /// article is counted once and gearbox articles of drive trains are not counted.
    /// </summary>
    public static IReadOnlyDictionary<ManufacturerInfo, int> GetChildren(IManufacturerInfoService manufacturerInfoService, IDriveTrainService driveTrainService, ISolutionGraph solutionGraph)
    {
        var articleList = solutionGraph
            .GetIdentifiables<Article>()
            .Where(a => a is not OrderDelta);

        var manufacturerInfoList = ReduceDriveTrainArticlesToOne(driveTrainService, solutionGraph, articleList)
            .Select(manufacturerInfoService.GetManufacturerInfo)
            .Where(mi => mi != null);

        Dictionary<ManufacturerInfo, int> manufacturerNameAndCount = new();
        foreach (ManufacturerInfo manufacturerInfo in manufacturerInfoList)
        {
            if (manufacturerNameAndCount.ContainsKey(manufacturerInfo))
            {
                manufacturerNameAndCount[manufacturerInfo]++;
            }
            else
            {
                manufacturerNameAndCount[manufacturerInfo] = 1;
            }
        }

        return manufacturerNameAndCount;
    }

    /// <summary>
    /// Except yields distinct articles and removes every article that is the GearboxArticle of a
    /// drive train found in the graph.
    /// </summary>
    private static IEnumerable<Article> ReduceDriveTrainArticlesToOne(IDriveTrainService driveTrainService, ISolutionGraph solutionGraph, IEnumerable<Article> articleList)
    {
        var driveTrains = driveTrainService.GetAllDriveTrainsInGraph(solutionGraph);

        return articleList.Except(driveTrains.Select(dt => dt.GearboxArticle));
    }

    /// <summary>
    /// Parses "A|True;B|False;" into A→true and B→false. Any value other than exactly "False", such
    /// as "True", gives true. A null selection gives an empty dictionary.
    /// </summary>
    public static IReadOnlyDictionary<string, bool> GetManufacturerSelections(OrderListSelectorItem item)
    {
        var manufacturerSelection = item.GetManufacturerSelection();
        if (manufacturerSelection == null)
        {
            return new Dictionary<string, bool>();
        }

        return manufacturerSelection
            .Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries)
            .ToDictionary(m => m.Split('|')[0], m => m.Split('|')[1] != bool.FalseString);
    }

    /// <summary>
    /// Returns false when no article has manufacturer info. Otherwise it returns true when at least
    /// one manufacturer differs from the ManufacturerInfo.SiemensAg constant.
    /// </summary>
    public static bool HasThirdPartyManufacturer(ISolutionGraph solutionGraph, IManufacturerInfoService manufacturerInfoService)
    {
        var manufacturerInfo = solutionGraph
            .GetIdentifiables<Article>()
            .Where(a => a is not OrderDelta)
            .Select(manufacturerInfoService.GetManufacturerInfo)
            .Where(mi => mi != null)
            .ToList();

        return manufacturerInfo.Any() && !manufacturerInfo.All(a => a.Equals(ManufacturerInfo.SiemensAg));
    }

    public static void SaveManufacturerSelection(ISolutionGraph solutionGraph, IEnumerable<ManufacturerSelection> children)
    {
        StringBuilder sb = new();

        foreach (var child in children)
        {
            // Entries without a value are left out, so GetManufacturerSelections never sees them.
            if (child.Selected.HasValue)
            {
                sb.Append(child.ManufacturerInfo.Name);
                sb.Append("|");
                // bool appends as "True" or "False", which is the format GetManufacturerSelections
                // compares against bool.FalseString.
                sb.Append(child.Selected.Value);
                sb.Append(";");
            }
        }

        solutionGraph.GetSolution().SetProperty("ManufacturerSelection", sb.ToString(), true);
    }
}
