/*
 * Turns a list of mlfbs into comparison data for a side-by-side table. Each mlfb is first given a
 * status depending on whether it has an "ExternalId" article property, and the distinct ids are
 * collected. The technical structures fetched for those ids are merged and filtered by their
 * UsageBinary flags. They are then walked recursively into a tree of rows. Each row holds one
 * value per mlfb, taken from that mlfb's technical data by matching the row id, so values line up
 * with the input order.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.ValueObjects;
using Cyravex.Collections.Generic;
using Cyravex.Shared.Units;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.DataProvider;

public class PmdCompareDataProvider : ICompareDataProvider
{
    private readonly IProductService _productService;
    private readonly ILocaleAppComponent _localeAppComponent;

    public PmdCompareDataProvider(IProductService productService, ILocaleAppComponent localeAppComponent)
    {
        _productService = productService;
        _localeAppComponent = localeAppComponent;
        ComparisonStatusByMlfb = new Dictionary<string, ComparisonStatus>();
    }

    /// <summary>
    /// Filled by GetExternalIdsByMlfbs and never cleared, so statuses from earlier calls stay in
    /// it; TryAdd keeps the first status recorded for an mlfb.
    /// </summary>
    public IDictionary<string, ComparisonStatus> ComparisonStatusByMlfb { get; }

    public CompareData GetCompareData(IList<string> mlfbs)
    {
        var compareData = new CompareData();
        var externalIds = GetExternalIdsByMlfbs(mlfbs);

        // With no ids there is no structure to build, so the result has neither rows nor statuses.
        if (!externalIds.Any())
        {
            return compareData;
        }

        // Technical data is read once per mlfb here and reused for every row, instead of being
        // fetched again for each row.
        var mlfbPropertyMapping = GetMlfbPropertyValueMapping(mlfbs);


        compareData.CompareTreeRows.AddRange(CreateCompareTreeStructure(GetTechnicalStructureByExternalIds(externalIds), mlfbPropertyMapping));
        compareData.CompareBuilderResultsByMlfb.AddRange(ComparisonStatusByMlfb, true);

        return compareData;
    }

    private IList<(string mlfb, IEnumerable<Tuple<string, ValueWithUnit>> properties)> GetMlfbPropertyValueMapping(IEnumerable<string> mlfbs)
    {
        return mlfbs.Select(mlfb => (mlfb, properties: _productService.GetTechnicalDatas(mlfb))).ToList();
    }

    private string LocalizedPropertyKey(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return null;
        }

        return _productService.GetTechnicalText(id, _localeAppComponent.CurrentCulture);
    }

    private IList<string> GetExternalIdsByMlfbs(IList<string> mlfbs)
    {
        var result = new HashSet<string>();

        // The HashSet folds mlfbs that share an external id into one entry, so a shared structure
        // is fetched only once.
        foreach (var mlfb in mlfbs)
        {
            var extId = _productService.GetArticlePropertyValue(mlfb, "ExternalId");
            var exId = extId.AsString();

            // A null value or an empty string marks the mlfb as ExternalIdIsMissing; anything else
            // marks it ValidComparison.
            if (extId.IsNull || string.IsNullOrEmpty(extId.AsString()))
            {
                ComparisonStatusByMlfb.TryAdd(mlfb, ComparisonStatus.ExternalIdIsMissing);
            }
            else
            {
                ComparisonStatusByMlfb.TryAdd(mlfb, ComparisonStatus.ValidComparison);
            }

            result.Add(exId);
        }

        return result.ToList();
    }

    private IList<ITechnicalStructureObject> GetTechnicalStructureByExternalIds(IEnumerable<string> externalIds)
    {
        // All structures are concatenated in id order before filtering; a structure reached
        // through two different ids appears twice.
        return FilterTechnicalStructureByUsageBinary(externalIds.Select(externalId => _productService.GetTechnicalStructure(externalId).ToList())
                                                          .ToList()
                                                          .SelectMany(structure => structure)
                                                          .ToList());
    }

    private static List<ITechnicalStructureObject> FilterTechnicalStructureByUsageBinary(List<ITechnicalStructureObject> technicalStructure)
    {
        var result = new List<ITechnicalStructureObject>();

        foreach (var structureObject in technicalStructure.Where(x => x != null).ToList())
        {
            // Skips a non-null UsageBinary whose bit with value 4 is clear, unless the node is a
            // Communication node; for example 3 & 4 = 0 is dropped, 23 & 4 = 4 is kept, and null
            // is kept.
            if (structureObject.UsageBinary != null && (structureObject.UsageBinary & 4) == 0 && structureObject.Type != TechnicalStructureTypes.Communication)
            {
                continue;
            }

            // Filters children recursively and replaces the node's own SubStructure in place, so
            // the objects passed in are changed as well.
            if (structureObject.SubStructure.Any())
            {
                var subStructure = FilterTechnicalStructureByUsageBinary(structureObject.SubStructure.ToList());

                structureObject.SubStructure.Clear();
                subStructure.ForEach(structure => structureObject.SubStructure.Add(structure));
            }

            result.Add(structureObject);
        }

        return result;
    }

    private IList<ICompareTreeRow> CreateCompareTreeStructure(IList<ITechnicalStructureObject> technicalStructure, IList<(string mlfb, IEnumerable<Tuple<string, ValueWithUnit>> properties)> mlfbPropertyMapping)
    {
        var compareTreeStructure = new List<ICompareTreeRow>();

        foreach (var articleProperty in technicalStructure)
        {
            AddTopLevelRow(articleProperty, compareTreeStructure, mlfbPropertyMapping);
        }

        return compareTreeStructure;
    }

    private void AddTopLevelRow(ITechnicalStructureObject articleProperty, ICollection<ICompareTreeRow> compareTreeStructure, IList<(string mlfb, IEnumerable<Tuple<string, ValueWithUnit>> properties)> mlfbPropertyMapping)
    {
        var compareTreeRow = CreateRow(articleProperty, mlfbPropertyMapping);
        AddChildrenRows(articleProperty, mlfbPropertyMapping, compareTreeRow);

        compareTreeStructure.Add(compareTreeRow);
    }

    private void AddChildrenRows(ITechnicalStructureObject articleProperty, IList<(string mlfb, IEnumerable<Tuple<string, ValueWithUnit>> properties)> mlfbPropertyMapping, ICompareTreeRow parentRow)
    {
        foreach (var articleSubProperty in articleProperty.SubStructure.ToList())
        {
            AddChildRow(parentRow, articleSubProperty, mlfbPropertyMapping);
        }
    }

    private void AddChildRow(ICompareTreeRow parentRow, ITechnicalStructureObject articleProperty, IList<(string mlfb, IEnumerable<Tuple<string, ValueWithUnit>> properties)> mlfbPropertyMapping)
    {
        var compareTreeRow = CreateRow(articleProperty, mlfbPropertyMapping);
        AddChildrenRows(articleProperty, mlfbPropertyMapping, compareTreeRow);

        parentRow.ChildrenRows.Add(compareTreeRow);
    }

    private ICompareTreeRow CreateRow(ITechnicalStructureObject articleProperty, IEnumerable<(string mlfb, IEnumerable<Tuple<string, ValueWithUnit>> properties)> mlfbPropertyMapping)
    {
        // Group rows are flagged from the structure type, and the row label is the localized text
        // for the structure id in the current locale.
        var compareTreeRow = new CompareTreeRow(articleProperty.StructureKey, LocalizedPropertyKey(articleProperty.Id), articleProperty.Type == TechnicalStructureTypes.Group, articleProperty.NumericRangeItems, IsTop20Property(articleProperty.UsageBinary));
        AddValuesToRow(compareTreeRow, mlfbPropertyMapping);

        return compareTreeRow;
    }

    private static void AddValuesToRow(ICompareTreeRow treeRow, IEnumerable<(string mlfb, IEnumerable<Tuple<string, ValueWithUnit>> properties)> mlfbPropertyMapping)
    {
        foreach (var mapping in mlfbPropertyMapping)
        {
            var mlfb = mapping.mlfb;
            // Uses the first data entry whose name equals the row id; an mlfb without one gets a
            // null string value, so every row has exactly one value per mlfb.
            var value = mapping.properties.FirstOrDefault(mapping => mapping.Item1 == treeRow.Id)?.Item2 ?? ValueWithUnit.CreateNull(Unit.String);

            treeRow.RowValues.Add((mlfb, value));
        }
    }

    /// <summary>
    /// Only the exact values 23 and 31 return true; 7 passes the usage filter but returns false
    /// here.
    /// </summary>
    private static bool IsTop20Property(byte? usageBinary)
    {
        return usageBinary is 23 or 31;
    }
}
