/*
 * Declares the read side of a device type's configurator data: main modules, accessories with
 * their groups and slots, slot positions, composite and dependent slots, filter definitions with
 * their default values, implementations and candidate values, Ocs pattern tuples and property key
 * values. The filter default and value queries take an IProductData argument, so product lookups
 * come from the caller rather than from this interface.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Cyravex.Annotations;
using Cyravex.Business.SelectionTool.Model.Ocs;
using Cyravex.Product.Dalrilin.Configurator.Data;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator
{
    public interface IData
    {
        bool UseSelectableSlots { get; }

        IEnumerable<string> GetAccessories(string mainModuleMlfb);
        /// <summary>
        /// The CanBeNull attribute marks mainModuleMlfb as a permitted null argument, so an
        /// implementation has to produce a count when no main module is given.
        /// </summary>
        int GetAccessoryCount(string accessoryMlfb, [CanBeNull]string mainModuleMlfb);
        IEnumerable<FilterDefinition> GetAccessoryFilters();
        IEnumerable<string> GetAccessoryGroups(string mainModule);
        IEnumerable<string> GetAccessorySlots(string mlfb);
        IEnumerable<string> GetAllAccessories();
        IEnumerable<string> GetCompositeSlots(string name);
        IEnumerable<string> GetDependentSlots(string name);
        string GetDeviceType();
        FilterValue GetFilterDefaultValue(FilterDefinition definition, IProductData productData);
        FilterImplementation GetFilterImplementation(FilterDefinition definition);
        IEnumerable<FilterValue> GetFilterValues(FilterDefinition definition, IProductData productData);
        IEnumerable<string> GetGroups(string accessory);
        IEnumerable<FilterDefinition> GetMainModuleFilters();
        IEnumerable<string> GetMainModules();
        IEnumerable<string> GetMainModuleSlots(string mlfb);
        IEnumerable<OcsPatternTuple> GetOcsTuples(IEnumerable<string> mlfbs);
        string GetPropertyKeyValue(OcsPropertyKey propertyKey);
        Regex GetRequiredParentsRegex(string accessoryMlfb);
        SlotPosition GetSlotPosition(string slotName, string moduleMlfb);
        bool IsDefaultVisible(FilterDefinition definition);
    }
}
