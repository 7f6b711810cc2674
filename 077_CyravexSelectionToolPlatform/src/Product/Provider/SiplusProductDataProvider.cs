/*
 * Supplies properties for articles in the Siplus group. An article's own database entries take
 * priority, and its BasedOnMlfb article fills the gaps. GetProperty resolves one key with that
 * fallback, GetPropertiesById merges both full lists, and GetPropertiesByKey runs GetProperty over
 * every group member. Articles starting with 6AG2 get a true SiplusExtremeRail value ahead of any
 * stored one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.SelectionTool.Platform.Data.Provider;

namespace Cyravex.SelectionTool.Platform.Product.Provider;

public class SiplusProductDataProvider : IProductDataProvider
{
    private const string SiplusRailStartMlfbPattern = "6AG2";
    private readonly IProductService _productService;
    private readonly IProductDatabaseService _productDatabaseService;
    private readonly IGroupService _groupService;

    public SiplusProductDataProvider(IProductService productService,
        IProductDatabaseService productDatabaseService,
        IGroupService groupService)
    {
        _productService = productService;
        _productDatabaseService = productDatabaseService;
        _groupService = groupService;
    }

    public bool IsFor(string mlfb) => _productService.IsMemberOfArticleGroup(mlfb, "Siplus");

    public ValueWithUnit GetProperty(string mlfb, string propertyKey)
    {
        // Non-Siplus articles get a null Bool value whatever the key.
        if (!IsFor(mlfb))
            return ValueWithUnit.CreateNull(Unit.Bool);
        switch (propertyKey)
        {
            case "SiplusExtremeRail":
                // A 6AG2 article reports true without a database lookup; any other article falls
                // through to the stored value. 10PackOptimizationMlfb is always null for Siplus
                // articles.
                if (mlfb.StartsWith(SiplusRailStartMlfbPattern))
                    return ValueWithUnit.Create(true);
                break;
            case "10PackOptimizationMlfb":
                return ValueWithUnit.CreateNull(Unit.String);
        }
        var property = _productDatabaseService.GetFirstOrDefaultPropertiesValue(mlfb, propertyKey);
        if (!property.IsNull)
            return property;

        // When the article has no value of its own, the same key is read from the based-on
        // article. With no valid based-on number, the article's own null result is returned.
        var basedOnMlfb = GetBasedOnMlfb(mlfb);
        return basedOnMlfb.IsNull ? property : _productDatabaseService.GetFirstOrDefaultPropertiesValue(basedOnMlfb.AsString(), propertyKey);
    }

    public IEnumerable<Tuple<string, ValueWithUnit>> GetPropertiesById(string mlfb)
    {
        if (!IsFor(mlfb))
            return Array.Empty<Tuple<string, ValueWithUnit>>();

        var properties = new List<Tuple<string, ValueWithUnit>>();

        var basedOnMlfb = GetBasedOnMlfb(mlfb);
        if (!basedOnMlfb.IsNull)
            properties.AddRange(_productDatabaseService.GetPropertiesById(basedOnMlfb.AsString()).ToList());

        // Order matters: base properties are loaded first so the article's own entries overwrite
        // them, and the rail flag is applied last so it wins over both.
        properties = ReplaceWithInternalProperties(mlfb, properties);
        if (mlfb.StartsWith(SiplusRailStartMlfbPattern))
            AddOrUpdateRailProperty(properties, mlfb);

        return properties;
    }

    public ValueWithUnit GetBasedOnMlfb(string mlfb)
    {
        var basedOnMlfb = _productDatabaseService.GetFirstOrDefaultPropertiesValue(mlfb, "BasedOnMlfb");
        // A stored value that is not a valid article number counts as absent and yields a null
        // String value.
        return basedOnMlfb.IsNull || !Mlfbs.IsValidMlfb(basedOnMlfb.AsString()) ? ValueWithUnit.CreateNull(Unit.String) : basedOnMlfb;
    }

    private List<Tuple<string, ValueWithUnit>> ReplaceWithInternalProperties(
        string mlfb,
        List<Tuple<string, ValueWithUnit>> properties)
    {
        var internalProperties = _productDatabaseService.GetPropertiesById(mlfb).ToList();
        foreach (var property in internalProperties)
        {
            // Example: base [(A,1),(B,2)] merged with own [(B,5),(C,7)] gives [(A,1),(B,5),(C,7)].
            // Replaced keys keep their base position, and new keys are appended.
            var index = properties.FindIndex(p => p.Item1 == property.Item1);
            if (index == -1)
                properties.Add(property);
            else
                properties[index] = property;
        }
        return properties;
    }

    private void AddOrUpdateRailProperty(List<Tuple<string, ValueWithUnit>> properties, string mlfb)
    {
        var index = properties.FindIndex(p => p.Item1 == "SiplusExtremeRail");
        // GetProperty returns true here, because this is reached only for Siplus articles starting
        // with 6AG2.
        var property = CreateProperty(mlfb, "SiplusExtremeRail");
        if (index == -1)
            properties.Add(property);
        else
            properties[index] = property;
    }

    private Tuple<string, ValueWithUnit> CreateProperty(string mlfb, string propertyKey)
    {
        return new Tuple<string, ValueWithUnit>(propertyKey, GetProperty(mlfb, propertyKey));
    }

    public IEnumerable<Tuple<string, ValueWithUnit>> GetPropertiesByKey(string propertyKey)
    {
        // The query is deferred, so each enumeration re-reads the group and every property.
        // Members whose value resolves to null are dropped.
        return _groupService.GetGroupMembers("Siplus").Select(mlfb => new Tuple<string, ValueWithUnit>(mlfb, GetProperty(mlfb, propertyKey)))
            .Where(p => !p.Item2.IsNull);
    }
}
