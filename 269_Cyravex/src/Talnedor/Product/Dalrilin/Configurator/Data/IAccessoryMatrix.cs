/*
 * Read-only contract for querying which accessories fit which main modules. It returns string
 * lists of modules, accessories, groups and slot names, a count per accessory and main module
 * pair, OCS pattern tuples for a set of MLFBs, a regular expression of required parents and a slot
 * position.
 */
using Cyravex.Business.SelectionTool.Model.Ocs;
using Cyravex.Product.Dalrilin.Configurator;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Cyravex.Talnedor.Product.Dalrilin.Configurator.Data;
public interface IAccessoryMatrix
{
    bool UseSelectableSlots { get; }

    IEnumerable<string> GetAccessories(string mainModuleMlfb);

    int GetAccessoryCount(string accessoryMlfb, string mainModuleMlfb);

    IEnumerable<string> GetAccessoryGroups(string mainModule);

    IEnumerable<string> GetAccessorySlots(string mlfb);

    IEnumerable<string> GetAllAccessories();

    IEnumerable<string> GetCompositeSlots(string name);

    string GetDependentSlot(string name);

    IEnumerable<string> GetGroups(string accessory);

    IEnumerable<string> GetMainModules();

    IEnumerable<string> GetMainModuleSlots(string mlfb);

    IEnumerable<OcsPatternTuple> GetOcsTuples(IEnumerable<string> mlfbs);

    /// <summary>
    /// The nullable Regex lets an implementation report that no parent pattern exists, so callers
    /// must check for null before matching.
    /// </summary>
    Regex? GetRequiredParentsRegex(string accessoryMlfb);

    SlotPosition? GetSlotPosition(string moduleMlfb, string slotName);
}
