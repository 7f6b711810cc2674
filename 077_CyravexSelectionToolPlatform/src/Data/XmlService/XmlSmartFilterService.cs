/*
 * Builds smart filter groups from a device family or device type XML document, and filters article
 * identifiers against chosen criteria. The public lookups fetch the XML through the XML service
 * and find the Context whose Type is SmartFilters. They then read each SmartFilterGroup, its
 * category groups, categories and criteria, and return the group at the requested catalog
 * position. A Single criterion turns into one criterion per distinct value found among the
 * articles being filtered, and its string values are translated through the database service. A
 * Multi criterion becomes a criterion over a set of allowed value rows for several TAKs.
 * GetFilteredArticles keeps an article only if it meets every active criterion and the
 * cross-dependency check.
 */
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.SmartFilters;
using Cyravex.Business.SelectionTool.Model.SmartFilters.MultiSmartFilter;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Logging;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Platform.Data.XmlService;

using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using Cyravex.Base.Locale;
using Base.Prism.SelectionTool.BaseModules.SmartFilter;

public class XmlSmartFilterService : IXmlSmartFilterService
{
    /// <summary>
    /// Source of the raw XML root element; it is asked again on every public lookup, and nothing is
    /// cached here.
    /// </summary>
    private readonly IXmlService _xmlService;
    /// <summary>
    /// Used only for locale-specific texts: fallback group and category names, and translated
    /// string values.
    /// </summary>
    private readonly Platform.Data.DatabaseService.IProductDatabaseService _dbService;
    /// <summary>
    /// Supplies CurrentCulture for every text lookup, so the names and values that are built follow
    /// the culture active at call time.
    /// </summary>
    private readonly ILocaleAppComponent _localeAppComponent;

    public XmlSmartFilterService(IXmlService xmlService, Platform.Data.DatabaseService.IProductDatabaseService dbService, ILocaleAppComponent localeAppComponent)
    {
        _xmlService = xmlService;
        _dbService = dbService;
        _localeAppComponent = localeAppComponent;
    }

    /// <summary>
    /// Throws SmartFilterException (not SmartFilterServiceException) when the article has no entry
    /// in articleProperties, because of the lookup it makes first.
    /// </summary>
    private bool ArticleSatisfiesFilterCriterion(
        string mlfb,
        Dictionary<string, Dictionary<string, ValueWithUnit>> articleProperties,
        ISmartFilterCriterion filterCriterion)
    {
        var technicalPropertiesForCurrentArticle = GetTechnicalPropertiesForArticle(mlfb, articleProperties);

        return filterCriterion.IsSatisfied(technicalPropertiesForCurrentArticle);
    }

    /// <summary>
    /// The criteria are materialized once, so that All and the per-criterion Except run over the
    /// same list. Each criterion must accept the article's properties, and the cross-dependency
    /// validator must accept it against the remaining criteria. All stops at the first failure.
    /// Except is a set operation, so duplicates among the remaining criteria are collapsed, and
    /// copies equal to the current one are dropped.
    /// </summary>
    private bool ArticleSatisfiesFilterSettings(
        string mlfb,
        Dictionary<string, Dictionary<string, ValueWithUnit>> articleProperties,
        IEnumerable<ISmartFilterCriterion> activeFilterCriteria)
    {
        var criteriaList = activeFilterCriteria.ToList();

        return criteriaList.All(
            fc => ArticleSatisfiesFilterCriterion(mlfb, articleProperties, fc) &&
                  SmartFilterCrossDependencyValidator.AreSatisfied(fc, mlfb, criteriaList.Except(fc.Yield())));
    }

    /// <summary>
    /// Each SatisfactionValues element below the criterion becomes one row of values and one row of
    /// units. The criterion's own Value and Unit attributes give the result value. For example,
    /// PmdTak "A;B" with Values "5; Empty" and Units "u1;u2" gives one row mapping A to 5 (unit
    /// parsed from u1) and B to the string marker Empty.
    /// </summary>
    private static ISmartFilterCriterion CreateMultiFilterCriterionFromXml(XElement xmlCriterion
        , MultiFilterParameters multiFilterParams)
    {
        var satisfactionXmls = xmlCriterion.Descendants("SatisfactionValues")
                                           .ToList();

        var resultValue = ExtractResultValueWithUnitFromXml(xmlCriterion);
        var satisfactionValues = ExtractSatisfactionValuesFromXml(satisfactionXmls);
        var satisfactionUnits = ExtractSatisfactionUnitsFromXml(satisfactionXmls);

        return new MultiSmartFilterCriterion(
            CreateSatisfactionSet(multiFilterParams.PmdTaks, satisfactionValues.ToList(),
                                  satisfactionUnits.ToList()), multiFilterParams.Description,
            multiFilterParams.Comment, resultValue);
    }

    /// <summary>
    /// Deferred: each MultiFilterCriterion element is parsed only when the result is enumerated, so
    /// format errors surface then rather than here.
    /// </summary>
    private static IEnumerable<ISmartFilterCriterion> CreateMultiPmdTakSmartFilterCriteria(
        IEnumerable<XElement> multiFilterCriteriaXml, MultiFilterParameters multiFilterParams)
    {
        return multiFilterCriteriaXml.Select(xmlCriterion =>
                                                 CreateMultiFilterCriterionFromXml(xmlCriterion, multiFilterParams));
    }

    /// <summary>
    /// Position i pairs valueList[i] with pmdTaks[i] and unitList[i]. The caller has already
    /// checked that the lengths match.
    /// </summary>
    private static Dictionary<string, ValueWithUnit> CreatePmdValueMapping(IList<string> pmdTaks,
                                                                           List<string> valueList,
                                                                           List<string> unitList)
    {
        var mapping = new Dictionary<string, ValueWithUnit>();

        for (int i = 0; i < valueList.Count; i++)
        {
            var value = valueList[i];

            // The four keywords DontCare, Empty, NotEmpty and NotZero are stored as string-unit
            // markers, and their unit entry is ignored. Any other value is paired with its parsed
            // unit. The match is case-sensitive.
            switch (value)
            {
                case "DontCare":
                    mapping.Add(pmdTaks[i], ValueWithUnit.Create("DontCare", Unit.String));
                    break;
                case "Empty":
                    mapping.Add(pmdTaks[i], ValueWithUnit.Create("Empty", Unit.String));
                    break;
                case "NotEmpty":
                    mapping.Add(pmdTaks[i], ValueWithUnit.Create("NotEmpty", Unit.String));
                    break;
                case "NotZero":
                    mapping.Add(pmdTaks[i], ValueWithUnit.Create("NotZero", Unit.String));
                    break;
                default:
                    // Dictionary.Add throws ArgumentException if the PmdTak list names the same
                    // TAK twice.
                    mapping.Add(pmdTaks[i], ValueWithUnit.Create(value, Unit.ParseName(unitList[i])));
                    break;
            }
        }

        return mapping;
    }

    /// <summary>
    /// Every row must have exactly one entry per TAK, for values and for units alike. With TAKs
    /// "A;B", a row "1;2;3" has 3 entries against 2 TAKs and throws. Units are counted even for
    /// keyword values whose unit is never read.
    /// </summary>
    private static PmdValueSet CreateSatisfactionSet(IList<string> pmdTaks,
                                                     IList<List<string>> satisfactionValues,
                                                     IList<List<string>> satisfactionUnits)
    {
        if (satisfactionValues.Any(values => values.Count != pmdTaks.Count))
        {
            throw new SmartFilterServiceException("Invalid SmartFilter XML format: Number of values does not " +
                                                  "match PMDs for MultiFilter.");
        }

        if (satisfactionUnits.Any(units => units.Count != pmdTaks.Count))
        {
            throw new SmartFilterServiceException("Invalid SmartFilter XML format: Number of units does not " +
                                                  "match PMDs for MultiFilter.");
        }

        var pmdValueSet = new PmdValueSet(pmdTaks);

        // Rows are added in document order, one value mapping each, to the set keyed by the TAK
        // list.
        for (var i = 0; i < satisfactionValues.Count; i++)
        {
            var valuesForPmds = satisfactionValues[i];
            var unitsForPmds = satisfactionUnits[i];
            var pmdValueMapping = CreatePmdValueMapping(pmdTaks, valuesForPmds, unitsForPmds);
            
            pmdValueSet.AddValueMapping(pmdValueMapping);
        }

        return pmdValueSet;
    }

    private IEnumerable<ISmartFilterCriterion> CreateSinglePmdTakSmartFilterCriteria(
        SmartFilterServiceParameter filterParameter,
        string pmdType,
        string pmdTak,
        string description,
        string comment,
        ComparisonType comparisonType)
    {
        // Exact, case-sensitive match on "bool". A boolean TAK gives a single criterion with no
        // value, while every other type is expanded from the article data.
        if (pmdType == PmdTypes.Bool)
        {
            return new[] { new SmartFilterCriterion(pmdTak, description, comment) };
        }

        return FilterCriteriaForDistinctValues(pmdTak, description, comment, filterParameter, comparisonType);
    }

    private static ValueWithUnit ExtractResultValueWithUnitFromXml(XElement xmlCriterion)
    {
        var resultValue = xmlCriterion.Attribute("Value")?.Value;
        var valueUnit = xmlCriterion.Attribute("Unit")?.Value;

        // Both attributes are required; a missing one throws before any unit parsing.
        if (resultValue == null || valueUnit == null)
        {
            throw new SmartFilterServiceException("Invalid SmartFilter XML format: Value or Unit of MultiFilterCriterion missing.");
        }

        return ValueWithUnit.Create(resultValue, Unit.ParseName(valueUnit));
    }

    /// <summary>
    /// Each element's Units attribute is split on ';' and each piece is trimmed. Evaluation is
    /// deferred until the caller calls ToList.
    /// </summary>
    private static IEnumerable<List<string>> ExtractSatisfactionUnitsFromXml(List<XElement> satisfactionXmls)
    {
        var satisfactionUnits = satisfactionXmls.Select(xml => xml.Attribute("Units"));
        
        if (satisfactionUnits == null)
        {
            throw new SmartFilterServiceException(
                "Invalid SmartFilter XML format: No units for values satisfying MultiFilter given.");
        }

        return satisfactionUnits.Select(attr => attr?.Value)
                                .Select(units => units?.Split(";")
                                                       .Select(unit => unit.Trim())
                                                      .ToList());
    }

    /// <summary>
    /// Same shape as the unit extraction: split on ';', trim each piece, one list per
    /// SatisfactionValues element, in document order.
    /// </summary>
    private static IEnumerable<List<string>> ExtractSatisfactionValuesFromXml(List<XElement> satisfactionXmls)
    {
        var satisfactionValues = satisfactionXmls.Select(xml => xml.Attribute("Values"));

        if (satisfactionValues == null)
        {
            throw new SmartFilterServiceException(
                "Invalid SmartFilter XML format: No values satisfying MultiFilter given.");
        }

        return satisfactionValues.Select(attr => attr?.Value)
                                 .Select(values => values?.Split(";")
                                                          .Select(value => value.Trim())
                                                       .ToList());
    }

    private IEnumerable<ISmartFilterCriterion> FilterCriteriaForDistinctValues(string pmdTak, string description,
                                                                               string comment,
                                                                               SmartFilterServiceParameter
                                                                                   filterParameter
                                                                               , ComparisonType comparisonType)
    {
        // Only articles listed in MlfbsToFilter count. Their property pairs are flattened and
        // grouped by TAK, and the group for pmdTak is picked, so the options offered depend on the
        // current article set.
        var distinctTechnicalValues = filterParameter.ArticleProperties
                                                     .Where(prop => filterParameter.MlfbsToFilter.Contains(prop.Key))
                                                     .SelectMany(kvp => kvp.Value)
                                                     .GroupBy(val => val.Key)
                                                     .FirstOrDefault(grouping => grouping.Key == pmdTak);

        // A TAK that none of the filtered articles carries yields no criteria and a warning; this
        // is not an error.
        if (distinctTechnicalValues == null)
        {
            GLog.Warning((object)nameof(XmlSmartFilterService), $"No technical data found for TAK {pmdTak}");
            return Enumerable.Empty<ISmartFilterCriterion>();
        }

        // Values are de-duplicated, and values whose display text is empty are dropped. The rest
        // are sorted by display length, then by text, so "5", "10", "100" stay in that order
        // instead of the plain string order "10", "100", "5". Sorting happens before string values
        // are translated, so the order follows the untranslated text.
        return distinctTechnicalValues.Select(kvp => kvp.Value)
                                      .Distinct()
                                      .Where(val => !string.IsNullOrEmpty(val.AsDisplayValue(showSymbol: false)))
                                      .OrderBy(val => val.AsDisplayValue(showSymbol: false)
                                                         .Length)
                                      .ThenBy(val => val.AsDisplayValue(showSymbol: false))
                                      .Select(value =>
                                           value.Unit == Unit.String
                                               // Map all (translatable) String values to their values for the current locale when
                                               // filtering because the articleProperties can only contain
                                               // language independent values (Single filter options are XML-specified and
                                               // are not distinct List-Property values)
                                               ? ValueWithUnit.Create(_dbService.GetTechnicalValueText(
                                                                           value.ToString(),
                                                                           _localeAppComponent.CurrentCulture),
                                                                       value.Unit)
                                               : value)
                                      .Select(value =>
                                           new SmartFilterCriterion(pmdTak, description, comment, value,
                                                                    comparisonType));
    }

    /// <summary>
    /// The list is built eagerly. Every group in the context is fully parsed, and may throw, even
    /// when the caller keeps only one of them.
    /// </summary>
    private IEnumerable<SmartFilterGroup> FilterGroupsFromXml(IEnumerable<XElement> groups,
                                                              SmartFilterServiceParameter filterParameter)
    {
        var smartFilterGroups = new List<SmartFilterGroup>();

        foreach (var groupXml in groups)
        {
            var group = GetSmartFilterGroupFromXml(groupXml);

            group.FilterCategoryGroups = GetSmartFilterCategoryGroupsForGroup(groupXml, filterParameter).ToList();
            // FilterCategories is the flattened view of the category groups just built, so it must
            // be assigned after them.
            group.FilterCategories = group.FilterCategoryGroups.SelectMany(catGroup => catGroup.Categories).ToList();

            smartFilterGroups.Add(group);
        }

        return smartFilterGroups;
    }

    private SmartFilterCategoryGroup GetFilterCategoryGroupsFromXml(
        XElement filterCategoryGroupXml,
        SmartFilterServiceParameter filterParameter)
    {
        // The category selection is deferred, so each category is parsed when the group enumerates
        // it.
        var filters = filterCategoryGroupXml.Descendants("SmartFilterCategory")
                                            .Select(xmlCat => GetFilterCategoryFromXml(xmlCat, filterParameter));
        var filterGroupIdAttribute = filterCategoryGroupXml.Attribute("Id");
        var pmdTakAttribute = filterCategoryGroupXml.Attribute("PmdTak");
        var groupNameAttribute = filterCategoryGroupXml.Attribute("GroupName");
        // A missing or empty GroupName falls back to the database text for the PmdTak attribute in
        // the current culture. If that attribute is missing too, null is passed to the lookup.
        var groupName = groupNameAttribute == null || string.IsNullOrEmpty(groupNameAttribute.Value)
            ? _dbService.GetTechnicalText(pmdTakAttribute?.Value, _localeAppComponent.CurrentCulture)
            : groupNameAttribute?.Value;

        return new SmartFilterCategoryGroup(filterGroupIdAttribute?.Value, groupName, filters);
    }

    /// <summary>
    /// Description, CategoryType, Comment, CategoryVisibility, PmdProductGroupId, PmdTak and
    /// SelectionType are required. Sorting is optional.
    /// </summary>
    private SmartFilterCategory GetFilterCategoryFromXml(
        XElement filterCategoryXml,
        SmartFilterServiceParameter filterParameter)
    {
        var nameAttribute = filterCategoryXml.Attribute("Description");
        var typeAttribute = filterCategoryXml.Attribute("CategoryType");
        var commentAttribute = filterCategoryXml.Attribute("Comment");
        var visibilityAttribute = filterCategoryXml.Attribute("CategoryVisibility");
        var sortingAttribute = filterCategoryXml.Attribute("Sorting");
        var selectionTypeAttribute = filterCategoryXml.Attribute("SelectionType");
        var pmdGroupIdAttribute = filterCategoryXml.Attribute("PmdProductGroupId");
        var pmdTakAttribute = filterCategoryXml.Attribute("PmdTak");

        if (nameAttribute == null || typeAttribute == null || commentAttribute == null || visibilityAttribute == null
            || pmdGroupIdAttribute == null || pmdTakAttribute == null || selectionTypeAttribute == null)
        {
            throw new SmartFilterServiceException("Missing SmartFilterCategory data for context " + filterCategoryXml);
        }

        var filterCriteria = filterCategoryXml.Descendants("SmartFilterCriterion");
        var filters = GetFilterCriteriaFromXml(filterCriteria.ToList(), filterParameter);
        // The TryParse results are not checked. An unparsable or missing value leaves the default
        // enum value. Visibility is parsed case-sensitively and sorting case-insensitively.
        Enum.TryParse<SmartFilterCategory.SmartFilterCategoryVisibility>(visibilityAttribute.Value,
                                                                         out var visibility);
        Enum.TryParse<SmartFilterCategory.SortingDirection>(sortingAttribute?.Value, true,
                                                                       out var sortingDirection);

        // An empty Description falls back to the database text for the category's PmdTak in the
        // current culture.
        return new SmartFilterCategory(
            !string.IsNullOrEmpty(nameAttribute.Value)
                ? nameAttribute.Value
                : _dbService.GetTechnicalText(pmdTakAttribute.Value, _localeAppComponent.CurrentCulture),
            pmdTakAttribute.Value, pmdGroupIdAttribute.Value, commentAttribute.Value, visibility, typeAttribute.Value,
            selectionTypeAttribute.Value, sortingDirection, filters);
    }

    private IEnumerable<ISmartFilterCriterion> GetFilterCriteriaFromXml(
        List<XElement> criteriaXml,
        SmartFilterServiceParameter filterParameter)
    {
        // You should not only group by pmd tak only as we have to handle specific numeric values since
        // comparisons for e.g. 9.99 > 10 do not fit for us when sorting
        var typeAttribute = criteriaXml.Attributes("PmdType")
                                       .FirstOrDefault();

        // The string-value check runs only for "num", because of &&. When it runs, the criteria
        // are built once for the check and again for the result.
        if (typeAttribute != null && typeAttribute.Value == "num" && !IsCriteriaStringValue(criteriaXml, filterParameter))
        {
            // Is filter criterion with one TAK that is numeric
            return criteriaXml.SelectMany(xmlCriterion => GetFilterCriterionFromXml(xmlCriterion, filterParameter))
                              .OrderBy(value => value.Value);
        }

        // Is filter criterion with one TAK that is not numeric or fixed choice filter criterion with multiple TAKs
        return criteriaXml.SelectMany(xmlCriterion => GetFilterCriterionFromXml(xmlCriterion, filterParameter));
    }

    private IEnumerable<ISmartFilterCriterion>
        GetFilterCriterionFromXml(XElement smartFilterCriterionXml,
                                  SmartFilterServiceParameter filterParameter)
    {
        // A missing FilterType counts as Single. Values are matched case-sensitively, and anything
        // other than Single or Multi throws.
        var filterTypeAttribute = smartFilterCriterionXml.Attribute("FilterType");

        if (filterTypeAttribute == null || "Single" == filterTypeAttribute.Value)
        {
            return GetSinglePmdSmartFilterCriterionFromXml(smartFilterCriterionXml, filterParameter);
        }

        if ("Multi" == filterTypeAttribute.Value)
        {
            return GetMultiPmdSmartFilterCriterionFromXml(smartFilterCriterionXml);
        }

        throw new SmartFilterServiceException("Encountered invalid value for FilterType.");
    }

    /// <summary>
    /// Description, Comment, PmdTak and PmdType are required. The TAK list is split on ';' and
    /// shared by every MultiFilterCriterion element below this one, each becoming its own criterion
    /// with the same description and comment.
    /// </summary>
    private static IEnumerable<ISmartFilterCriterion> GetMultiPmdSmartFilterCriterionFromXml(
        XElement smartFilterCriterionXml)
    {
        var descriptionAttribute = smartFilterCriterionXml.Attribute("Description");
        var commentAttribute = smartFilterCriterionXml.Attribute("Comment");
        var pmdTakAttribute = smartFilterCriterionXml.Attribute("PmdTak");
        var pmdTypeAttribute = smartFilterCriterionXml.Attribute("PmdType");

        if (descriptionAttribute == null || commentAttribute == null || pmdTakAttribute == null
            || pmdTypeAttribute == null)
        {
            throw new SmartFilterServiceException("Missing SmartFilterCriterion data for context " +
                                                  smartFilterCriterionXml);
        }

        var pmdTaks = pmdTakAttribute.Value.Split(";");
        var pmdTypes = pmdTypeAttribute.Value.Split(";");

        if (pmdTaks.Length == 0)
        {
            throw new SmartFilterServiceException(
                "Encountered invalid PmdTak value for single PMD SmartFilter creation.");
        }

        if (pmdTypes.Length == 0)
        {
            throw new SmartFilterServiceException(
                "Encountered invalid PmdType value for single PMD SmartFilter creation.");
        }

        var multiFilterCriteriaXml = smartFilterCriterionXml.Descendants("MultiFilterCriterion");
        var multiFilterParams = new MultiFilterParameters
        {
            Comment = commentAttribute.Value,
            Description = descriptionAttribute.Value,
            PmdTaks = pmdTaks
        };
        
        return CreateMultiPmdTakSmartFilterCriteria(multiFilterCriteriaXml, multiFilterParams);
    }

    /// <summary>
    /// Description, Comment, PmdTak and PmdType are required, and PmdTak and PmdType must each hold
    /// exactly one entry: "A;B" throws.
    /// </summary>
    private IEnumerable<ISmartFilterCriterion> GetSinglePmdSmartFilterCriterionFromXml(
        XElement smartFilterCriterionXml, SmartFilterServiceParameter filterParameter)
    {
        var descriptionAttribute = smartFilterCriterionXml.Attribute("Description");
        var commentAttribute = smartFilterCriterionXml.Attribute("Comment");
        var pmdTakAttribute = smartFilterCriterionXml.Attribute("PmdTak");
        var pmdTypeAttribute = smartFilterCriterionXml.Attribute("PmdType");
        var comparisonTypeAttribute = smartFilterCriterionXml.Attribute("ComparisonType");

        if (descriptionAttribute == null || commentAttribute == null || pmdTakAttribute == null
            || pmdTypeAttribute == null)
        {
            throw new SmartFilterServiceException("Missing SmartFilterCriterion data for context " +
                                                  smartFilterCriterionXml);
        }

        var pmdTaks = pmdTakAttribute.Value.Split(";");
        var pmdTypes = pmdTypeAttribute.Value.Split(";");

        if (pmdTaks.Length != 1)
        {
            throw new SmartFilterServiceException(
                "Encountered invalid PmdTak value for single PMD SmartFilter creation.");
        }

        if (pmdTypes.Length != 1)
        {
            throw new SmartFilterServiceException(
                "Encountered invalid PmdType value for single PMD SmartFilter creation.");
        }

        // A missing or unparsable ComparisonType leaves the default enum value.
        Enum.TryParse<ComparisonType>(comparisonTypeAttribute?.Value, out var comparisonType);

        return CreateSinglePmdTakSmartFilterCriteria(filterParameter, pmdTypeAttribute.Value, pmdTaks[0],
                                                     descriptionAttribute.Value, commentAttribute.Value,
                                                     comparisonType);
    }

    /// <summary>
    /// Descendants finds every category in the group, including those nested in category groups, so
    /// those are parsed twice. A category whose Name matches a category inside a category group is
    /// left out. Each remaining one is wrapped in its own group, with a fresh random Guid as Id, so
    /// Ids differ between calls.
    /// </summary>
    private IEnumerable<SmartFilterCategoryGroup> GetSmartFilterCategoryGroupsForGroup(
        XElement groupXml,
        SmartFilterServiceParameter filterParameter)
    {
        var filterCategories = groupXml.Descendants("SmartFilterCategory")
                                       .Select(xmlCat => GetFilterCategoryFromXml(xmlCat, filterParameter));
        var filterGroups = groupXml.Descendants("SmartFilterCategoryGroup")
                                   .Select(xmlCat => GetFilterCategoryGroupsFromXml(xmlCat, filterParameter))
                                   .ToList();
        var filterGroupCategories =
            filterGroups.SelectMany(g => g.Categories)
                                           .ToList();
        var filterCategoriesWithoutGroup = filterCategories.Where(cat => filterGroupCategories.All(gCat => gCat.Name != cat.Name));

        return filterGroups.Concat(filterCategoriesWithoutGroup.Select(cat => new SmartFilterCategoryGroup(Guid.NewGuid().ToString(), cat.Name, new[] { cat })));
    }

    /// <summary>
    /// Returns null when no Context has Type SmartFilters, which the caller turns into an empty
    /// result.
    /// </summary>
    private static XElement GetSmartFilterContext(XElement rootElement)
    {
        // Get SmartFilter context. There can be multiple - filter unimportant ones out
        return rootElement.Descendants("Context")
                          .FirstOrDefault(context => context.Attributes("Type")
                                                           .Any(att => att.Value == "SmartFilters"));
    }

    /// <summary>
    /// Name, FilterType, CatalogPosition and CatalogPath are all required; a missing one throws
    /// with the element text in the message.
    /// </summary>
    private static SmartFilterGroup GetSmartFilterGroupFromXml(XElement groupXml)
    {
        var groupNameAttribute = groupXml.Attribute("Name");
        var filterTypeAttribute = groupXml.Attribute("FilterType");
        var catalogPositionAttribute = groupXml.Attribute("CatalogPosition");
        var catalogPathAttribute = groupXml.Attribute("CatalogPath");

        if (groupNameAttribute == null || filterTypeAttribute == null || catalogPositionAttribute == null ||
            catalogPathAttribute == null)
        {
            throw new SmartFilterServiceException("Missing SmartFilterGroup data for context " + groupXml);
        }

        return new SmartFilterGroup(groupNameAttribute.Value, filterTypeAttribute.Value, catalogPathAttribute.Value,
                                    catalogPositionAttribute.Value);
    }

    private Dictionary<string, ValueWithUnit> GetTechnicalPropertiesForArticle(
        string mlfb, Dictionary<string, Dictionary<string, ValueWithUnit>> articleProperties)
    {
        if (!articleProperties.ContainsKey(mlfb))
        {
            throw new SmartFilterException("Invalid MLFB specified");
        }

        return articleProperties[mlfb];
    }

    /// <summary>
    /// True if any criterion built from these elements carries a String unit. This keeps numeric
    /// sorting from being applied to text values.
    /// </summary>
    private bool IsCriteriaStringValue(IEnumerable<XElement> criteriaXml, SmartFilterServiceParameter filterParameter)
    {
        return criteriaXml
            .SelectMany(xmlCriterion => GetFilterCriterionFromXml(xmlCriterion, filterParameter))
            .Any(unit => unit.Value.Unit == Unit.String);
    }

    /// <summary>
    /// With no active criteria the input sequence is returned unchanged. Otherwise filtering is
    /// deferred, and an identifier missing from articleProperties throws only when the result is
    /// enumerated.
    /// </summary>
    public IEnumerable<string> GetFilteredArticles(
        IEnumerable<string> mlfbsToFilter,
        Dictionary<string, Dictionary<string, ValueWithUnit>> articleProperties,
        IEnumerable<ISmartFilterCriterion> activeFilterCriteria)
    {
        if (!activeFilterCriteria.Any())
        {
            return mlfbsToFilter;
        }

        return mlfbsToFilter.Where(mlfb => ArticleSatisfiesFilterSettings(mlfb, articleProperties,
                                                                           activeFilterCriteria));
    }

    /// <summary>
    /// Returns the first group whose CatalogPosition equals the requested one, or null if none
    /// matches or the XML has no SmartFilters context.
    /// </summary>
    public SmartFilterGroup GetFilterForDeviceTypeAtCatalogPosition(DeviceType deviceType,
                                                                    SmartFilterServiceParameter filterParameter)
    {
        return GetFiltersForArticlesInDeviceType(deviceType, filterParameter)
            .FirstOrDefault(sm => sm.CatalogPosition == filterParameter.CatalogPosition);
    }

    private IEnumerable<SmartFilterGroup> GetFiltersForArticlesInDeviceType(DeviceType deviceType,
                                                                            SmartFilterServiceParameter filterParameter)
    {
        // The XML is fetched by the family name and the device type name of the given device type.
        return GetFilterGroupsFromXml(filterParameter,
                                      _xmlService.GetXmlFileByDeviceType(deviceType.DeviceFamily.Name,
                                                                         deviceType.Name));
    }

    public SmartFilterGroup GetFilterForDeviceFamily(string deviceFamily,
                                                     SmartFilterServiceParameter filterParameter)
    {
        return GetFiltersForArticlesInDeviceFamily(deviceFamily, filterParameter)
            .FirstOrDefault(sm => sm.CatalogPosition == filterParameter.CatalogPosition);
    }

    private IEnumerable<SmartFilterGroup> GetFiltersForArticlesInDeviceFamily(string deviceFamily,
                                                                              SmartFilterServiceParameter
                                                                                  filterParameter)
    {
        return GetFilterGroupsFromXml(filterParameter, _xmlService.GetXmlFileByDeviceFamily(deviceFamily));
    }

    private IEnumerable<SmartFilterGroup> GetFilterGroupsFromXml(
        SmartFilterServiceParameter filterParameter,
        XElement rootElement)
    {
        // A missing document throws. A document without a SmartFilters context gives an empty
        // result instead.
        if (rootElement == null)
        {
            throw new SmartFilterServiceException("No device family XML found!");
        }

        var smartFilterContext = GetSmartFilterContext(rootElement);

        if (smartFilterContext == null)
        {
            return Enumerable.Empty<SmartFilterGroup>();
        }

        var groups = smartFilterContext.Descendants("SmartFilterGroup");

        return FilterGroupsFromXml(groups, filterParameter);
    }

    /// <summary>
    /// The candidate is added by Union, so one that is already active changes nothing. Any stops at
    /// the first article that passes, thanks to the deferred filtering.
    /// </summary>
    public bool HasArticlesSatisfyingAdditionalCriterion(
        IEnumerable<string> mlfbsToFilter,
        Dictionary<string, Dictionary<string, ValueWithUnit>> articleProperties,
        IEnumerable<ISmartFilterCriterion> currentFilterCriteria,
        ISmartFilterCriterion additionalFilterCriterion)
    {
        return GetFilteredArticles(mlfbsToFilter, articleProperties, currentFilterCriteria.Union(new[] {additionalFilterCriterion})).Any();
    }

    /// <summary>
    /// Carries the values shared by every MultiFilterCriterion built from one SmartFilterCriterion
    /// element.
    /// </summary>
    private struct MultiFilterParameters
    {
        public IList<string> PmdTaks;
        public string Comment;
        public string Description;
    }

    /// <summary>
    /// Constants for the PmdType attribute; Bool selects the valueless single criterion.
    /// </summary>
    private struct PmdTypes
    {
        public const string Number = "num";
        public const string Bool = "bool";
    }
}
