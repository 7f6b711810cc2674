// The catalogue data that the Dalrilin configurator rules read: articles' properties from the product service,
// slots and groups from the device type's data (missing from the first commit).
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Business.SelectionTool.Model.Ocs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Cyravex.Text;

namespace Cyravex.Product.Dalrilin.Configurator
{
    /// <summary>
    /// Article properties come from <see cref="IProductService"/> (a missing one reads as a null value of unit
    /// String), texts from the text provider, and the slot, group and OCS data from the <see cref="IData"/> of the
    /// device type.
    /// </summary>
    public class DalrilinProductData : IProductData
    {
        private readonly IData _data;
        private readonly IProductService _productService;
        private readonly ITextProvider<string> _textProvider;
        private readonly ConcurrentDictionary<string, Unit> _units = new();

        public DalrilinProductData(IData data, IProductService productService, ITextProvider<string> textProvider)
        {
            _data = data;
            _productService = productService;
            _textProvider = textProvider;
        }

        public IEnumerable<string> GetAccessories(string mainModule) => _data.GetAccessories(mainModule);

        public IEnumerable<string> GetAccessoryGroups(string mainModule) => _data.GetAccessoryGroups(mainModule);

        public IEnumerable<string> GetAccessorySlots(string mlfb) => _data.GetAccessorySlots(mlfb);

        public IEnumerable<string> GetCompositeSlots(string name) => _data.GetCompositeSlots(name);

        public IEnumerable<string> GetDependentSlots(string name) => _data.GetDependentSlots(name);

        public IEnumerable<string> GetMainModuleSlots(string mlfb) => _data.GetMainModuleSlots(mlfb);

        public IEnumerable<OcsPatternTuple> GetOcsTuples(IEnumerable<string> mlfbs) => _data.GetOcsTuples(mlfbs);

        public ValueWithUnit GetProperty(string mlfb, string property) =>
            _productService.GetArticlePropertyValue(mlfb, property) ?? ValueWithUnit.CreateNull(Unit.String);

        /// <summary>
        /// The text of a property value is the product text whose id is that value.
        /// </summary>
        public string GetPropertyText(string value, CultureInfo culture) => _textProvider.GetText(value);

        public string GetText(string id) => _textProvider.GetText(id);

        /// <summary>
        /// The unit the articles carry the property in (the first article that has it); String when none does.
        /// </summary>
        public Unit GetUnit(string propertyKey) =>
            _units.GetOrAdd(propertyKey, key => _productService.GetArticlePropertiesByKey(key)
                                                                .Select(p => p.Item2)
                                                                .FirstOrDefault(v => v != null && !v.IsNull)
                                                                ?.Unit ?? Unit.String);

        public bool HasProperty(string mlfb, string propertyKey)
        {
            var value = _productService.GetArticlePropertyValue(mlfb, propertyKey);
            return value != null && !value.IsNull;
        }

        public bool IsAccessoryInGroup(string mlfb, string groupId) => _data.GetGroups(mlfb).Contains(groupId);

        /// <summary>
        /// The data file tells composite parents apart (a child lists its parent as composite too); other data
        /// counts a slot with composite slots as parent.
        /// </summary>
        public bool IsCompositeParentSlot(string slotName) =>
            _data is Data.DataLoader loader ? loader.IsCompositeParentSlot(slotName) : _data.GetCompositeSlots(slotName).Any();

        /// <summary>
        /// An accessory that takes no slot is free: it is added beside the others rather than into a slot.
        /// </summary>
        public bool IsFreeAccessory(string accessoryMlfb) => !_data.GetAccessorySlots(accessoryMlfb).Any();

        public Regex GetRequiredParentsRegex(string accessoryMlfb) => _data.GetRequiredParentsRegex(accessoryMlfb);
    }
}
