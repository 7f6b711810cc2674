using System.Collections.Generic;
using System.Globalization;
using Cyravex.Business.SelectionTool.Model.Ocs;
using Cyravex.Shared.Units;
using System.Text.RegularExpressions;

namespace Cyravex.Product.Dalrilin.Configurator
{
    /// <summary>
    /// Catalogue data of the product family, looked up by MLFB and property key.
    /// </summary>
    public interface IProductData
    {
        IEnumerable<string> GetAccessories(string mainModule);
        IEnumerable<string> GetAccessoryGroups(string mainModule);
        IEnumerable<string> GetAccessorySlots(string mlfb);
        IEnumerable<string> GetCompositeSlots(string name);
        IEnumerable<string> GetDependentSlots(string name);
        IEnumerable<string> GetMainModuleSlots(string mlfb);
        IEnumerable<OcsPatternTuple> GetOcsTuples(
            IEnumerable<string> mlfbs
        );

        /// <summary>
        /// Reads a property as a value with its unit, so callers keep the unit for comparison and
        /// display.
        /// </summary>
        ValueWithUnit GetProperty(string mlfb, string property);
        /// <summary>
        /// The culture passed in decides the language of the text.
        /// </summary>
        string GetPropertyText(string value, CultureInfo culture);

        string GetText(
            string id
        );

        Unit GetUnit(
            string propertyKey
        );

        /// <summary>
        /// Tells whether the article has the property, for use before GetProperty.
        /// </summary>
        bool HasProperty(string mlfb, string propertyKey);
        bool IsAccessoryInGroup(
            string mlfb,
            string groupId
        );

        /// <summary>
        /// Tells whether the named slot is the parent of a composite slot, whose parts come from
        /// GetCompositeSlots.
        /// </summary>
        bool IsCompositeParentSlot(
            string slotName
        );

        /// <summary>
        /// Tells whether the accessory counts as free.
        /// </summary>
        bool IsFreeAccessory(string accessoryMlfb);
         /// <summary>
        ///     Returns a regex instance for the required parents of the given accessory.
        ///     The regex contains one group per ancestor which represents the selections slot's name and the parent's MLFB.
        /// </summary>
        /// <param name="accessoryMlfb"></param>
        /// <returns></returns>
        Regex GetRequiredParentsRegex(string accessoryMlfb);
    }
}
