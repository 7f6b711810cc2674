// The definition data of one Dalrilin device type, read from its XML data file (missing from the first commit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Cyravex.Business.SelectionTool.Model.Ocs;
using Cyravex.Product.Dalrilin.Configurator.Data.DeviceTypeSpecific;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.Dalrilin.Configurator.Data;

namespace Cyravex.Product.Dalrilin.Configurator.Data
{
    /// <summary>
    /// Joins the parts of the data file: the accessory matrix (modules, accessories, slots), the filter groups
    /// (each option is a filter, its "item" elements the values offered), the property filters (which article
    /// property a filter reads) and the opener limits. Filters that the device type handles itself come from
    /// <see cref="SpecificFilters"/>.
    /// </summary>
    public class DataLoader : IData
    {
        private readonly AccessoryMatrix _accessoryMatrix;
        private readonly string _deviceType;
        private readonly IFilterGroupList _filterGroups;
        private readonly Dictionary<string, (FilterDefinition Definition, FilterOption Option)> _filters = new();
        private readonly IOpenerLimits _openerLimits;
        private readonly IPropertyFilterList _propertyFilters;
        private readonly SpecificFilters _specificFilters;

        /// <param name="location">Path of the device type's data file.</param>
        /// <param name="deviceType">The device type id, which picks the device-specific filters.</param>
        /// <param name="featureService">The feature switches of the host; the data file holds no switched parts.</param>
        public DataLoader(string location, string deviceType, IFeatureService featureService)
            : this(XElement.Load(location), deviceType)
        {
        }

        public DataLoader(XElement xml, string deviceType)
        {
            _deviceType = deviceType;
            _accessoryMatrix = new AccessoryMatrix(xml);
            _filterGroups = new FilterGroupList(xml);
            _propertyFilters = new PropertyFilterList(xml);
            _openerLimits = new OpenerLimits(xml);
            _specificFilters = new SpecificFilters(deviceType);

            foreach (var option in _filterGroups.AllOptions)
            {
                var kind = Enum.TryParse(option.Type, true, out FilterKind parsed) ? parsed : FilterKind.Selection;
                _filters[option.FullName] = (new FilterDefinition(option.FullName, kind, option.TextId, option.Sorting), option);
            }
        }

        public bool UseSelectableSlots => _accessoryMatrix.UseSelectableSlots;

        public IEnumerable<string> GetAccessories(string mainModuleMlfb) => _accessoryMatrix.GetAccessories(mainModuleMlfb);

        public int GetAccessoryCount(string accessoryMlfb, string mainModuleMlfb) =>
            _accessoryMatrix.GetAccessoryCount(accessoryMlfb, mainModuleMlfb);

        public IEnumerable<FilterDefinition> GetAccessoryFilters() => GetDefinitions(_filterGroups.AccessorySelection);

        public IEnumerable<string> GetAccessoryGroups(string mainModule) => _accessoryMatrix.GetAccessoryGroups(mainModule);

        public IEnumerable<string> GetAccessorySlots(string mlfb) => _accessoryMatrix.GetAccessorySlots(mlfb);

        public IEnumerable<string> GetAllAccessories() => _accessoryMatrix.GetAllAccessories();

        public IEnumerable<string> GetCompositeSlots(string name) => _accessoryMatrix.GetCompositeSlots(name);

        /// <summary>
        /// The matrix knows at most one dependent slot per slot.
        /// </summary>
        public IEnumerable<string> GetDependentSlots(string name)
        {
            var dependent = _accessoryMatrix.GetDependentSlot(name);
            return dependent == null ? Enumerable.Empty<string>() : new[] { dependent };
        }

        public string GetDeviceType() => _deviceType;

        /// <summary>
        /// The option's "default" attribute, else the property filter's default: an offered value of that name, or
        /// the value read with the filter property's unit. Without a default the filter starts unset (null).
        /// </summary>
        public FilterValue GetFilterDefaultValue(FilterDefinition definition, IProductData productData)
        {
            if (!_filters.TryGetValue(definition.Id, out var filter))
            {
                return null;
            }

            var propertyFilter = GetPropertyFilter(definition);
            var defaultValue = filter.Option.DefaultValue ?? propertyFilter?.Default;
            if (string.IsNullOrEmpty(defaultValue))
            {
                return null;
            }

            var offered = GetFilterValues(definition, productData).FirstOrDefault(v => v.Id == defaultValue);
            if (offered != null)
            {
                return offered;
            }

            var unit = propertyFilter == null ? Unit.String : productData.GetUnit(propertyFilter.ArticleOption);
            var value = ValueWithUnit.Create(defaultValue, unit, CultureInfo.InvariantCulture);
            return new SingleFilterValue(GetFilterImplementation(definition), value, new TechnicalValueTranslator(productData));
        }

        /// <summary>
        /// A filter that the data file binds to an article property reads that property (a slider: the article's
        /// value at least the chosen one; otherwise equal to it); every other filter is the device type's own.
        /// </summary>
        public FilterImplementation GetFilterImplementation(FilterDefinition definition)
        {
            var propertyFilter = GetPropertyFilter(definition);
            if (propertyFilter == null)
            {
                return _specificFilters.GetFilterImplementation(definition);
            }

            return definition.Kind == FilterKind.Slider
                ? new GreaterThanOrEqualFilter(definition, propertyFilter.ArticleOption)
                : new EqualFilter(definition, propertyFilter.ArticleOption);
        }

        /// <summary>
        /// The option's items, in their sorting; each is matched by the device type's rule for that value, or,
        /// without one, by the filter's own implementation. Options without items offer the articles' values,
        /// which the manager reads through the implementation.
        /// </summary>
        public IEnumerable<FilterValue> GetFilterValues(FilterDefinition definition, IProductData productData)
        {
            if (!_filters.TryGetValue(definition.Id, out var filter))
            {
                return Enumerable.Empty<FilterValue>();
            }

            var translator = new StaticFilterTranslator(definition, productData);
            return filter.Option.Values
                         .OrderBy(item => item.Sorting)
                         .Select(item =>
                         {
                             var implementation = _specificFilters.GetFilterImplementation(definition, item.Name.As(Unit.String));
                             if (implementation is NullFilter && GetPropertyFilter(definition) != null)
                             {
                                 implementation = GetFilterImplementation(definition);
                             }

                             return (FilterValue)new StaticFilterValue(implementation, item.Name, item.Value, item.Sorting, translator);
                         })
                         .ToList();
        }

        public IEnumerable<string> GetGroups(string accessory) => _accessoryMatrix.GetGroups(accessory);

        public IEnumerable<FilterDefinition> GetMainModuleFilters() => GetDefinitions(_filterGroups.MainArticleSelection);

        public IEnumerable<string> GetMainModules() => _accessoryMatrix.GetMainModules();

        public IEnumerable<string> GetMainModuleSlots(string mlfb) => _accessoryMatrix.GetMainModuleSlots(mlfb);

        public IEnumerable<OcsPatternTuple> GetOcsTuples(IEnumerable<string> mlfbs) => _accessoryMatrix.GetOcsTuples(mlfbs);

        public string GetPropertyKeyValue(OcsPropertyKey propertyKey) => _openerLimits.GetPropertyKeyValue(propertyKey);

        public Regex GetRequiredParentsRegex(string accessoryMlfb) => _accessoryMatrix.GetRequiredParentsRegex(accessoryMlfb);

        public SlotPosition GetSlotPosition(string slotName, string moduleMlfb) =>
            _accessoryMatrix.GetSlotPosition(moduleMlfb, slotName);

        public bool IsCompositeParentSlot(string slotName) => _accessoryMatrix.IsCompositeParentSlot(slotName);

        public bool IsDefaultVisible(FilterDefinition definition) =>
            _filters.TryGetValue(definition.Id, out var filter) && filter.Option.DefaultVisible;

        private IEnumerable<FilterDefinition> GetDefinitions(FilterGroup group) =>
            group.Options.Select(option => _filters[option.FullName].Definition).OrderBy(d => d.Sorting).ToList();

        private PropertyFilter GetPropertyFilter(FilterDefinition definition) =>
            _propertyFilters.Filters.FirstOrDefault(f => f.OptionList == definition.Id);
    }
}
