using System.Collections.Generic;
using Cyravex.Business.Model;
using Cyravex.XGraph;
using Cyravex.Base.Services;
using System.Collections;
using Cyravex.Base.Locale;
using System;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business.ProductDefinition.Services;
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections.Generic;

namespace Cyravex.Base.Services;

/// <remarks>This class holds state! Therefore, it should be ensured that at each time, for one accessory type a new instance exists.</remarks>
public interface IAccessoryTypeReader
{
    /// <summary>
    /// The accessory type this reader was created for; new instances keep it.
    /// </summary>
    string AccessoriesType { get; }

    XGraph.IXGraph AccessoriesTypeGraph { get; }

    /// <summary>
    /// Returns a list of accessory groups. The list can be empty if there is no group.
    /// </summary>
    IList<IBusinessObject> AccessoryGroups { get; }

    /// <summary>
    /// HasAccessoryStructure and IsValid are read-only flags for callers to check.
    /// </summary>
    bool HasAccessoryStructure { get; }

    bool IsValid { get; }

    /// <summary>
    /// Gets the target catalog MLFB which is used for this AccessoryTypesInfo.
    /// </summary>
    string Mlfb { get; }

    /// <summary>
    /// Returns the group that has been selected by the Update() method.
    /// If no group has been selected or no group exists, null is returned.
    /// </summary>
    IBusinessObject? SelectedAccessoryGroup { get; }

    /// <summary>
    /// Creates a new <see cref="AccessoryTypeReader"/>, provided with a new graph and using the same <see cref="AccessoriesType"/> as this instance.
    /// </summary>
    /// <param name="mlfb">Please select an appropriate <paramref name="mlfb"/> to ensure optimal accessories suggestions.</param>
    /// <returns>The new <see cref="IAccessoryTypeReader"/>.</returns>
    IAccessoryTypeReader CreateInstanceForSameAccessoryType(string mlfb);

    /// <summary>
    /// Restores the existing selection together with the changed options.
    /// </summary>
    /// <param name="solutionGraph">The solution graph containing the SolutionGraph.ExternalEnergyConfiguration. To obtain the ExternalEnergyConfiguration use the method GetExternalEnergyConfigurationParameters()</param>
    /// <param name="slot">The target slot where the accessory should be linked to. Use solutionGraph.GetSlot().</param>
    /// <param name="accessoryTypeItem">The accessory type item for the accessory type.</param>
    /// <param name="accessoryChoice">The existing accessory choice</param>
    /// <remarks>Directly links the accessoryChoice.Parts to the target slot.</remarks>
    void Restore(ISolutionGraph solutionGraph, Slot slot, AccessoryTypeItem accessoryTypeItem, AccessoriesSelectionItem accessoryChoice);

    /// <summary>
    /// Edits the option (author/user choice) and sets it in one step.
    /// </summary>
    /// <param name="option">The option to be changed.</param>
    /// <param name="optionValue">The option value to be changed.</param>
    /// <param name="newValue">The new value.</param>
    /// <param name="count">The count of items to be changed. It is important for 'N of M' options..</param>
    void EditOption(IBusinessObject option, IBusinessObject optionValue, object newValue, int count);

    /// <summary>
    /// Edits the option by specifying the option name (as in option graph) as parameter.
    /// </summary>
    /// <param name="optionName">The name of the option</param>
    /// <param name="newValue">The new value of the chosen option</param>
    /// <param name="editOptionMode">Specify, if the default or the user value should be changed.</param>
    /// <returns>The option of type <see cref="IBusinessObject"/> that has been changed.</returns>
    /// <remarks>This method directly recalculates the constraint of the accessory type and thereby any filter result.</remarks>
    IBusinessObject EditOption(string optionName, object newValue, EditOptionMode editOptionMode);

    /// <summary>
    /// Filters the initial article set for the accessory type.  For the first article, reset the selection options
    /// by specifiying <paramref name="device"/> and/or <paramref name="currentSlot"/>. 
    /// (They currently exist due to the fact that the control based calculation should a work in progress a the same time, what it will not)
    /// </summary>
    /// <param name="solutionGraph">The current solution graph, used by the precondition and value provider methods.</param>
    /// <param name="device">If specified, the slot's selection options (incl. user factor handling) will be set into the rules engine.</param>
    /// <param name="currentSlot"></param>
    void Filter(ISolutionGraph? solutionGraph, Device? device, Slot? currentSlot);

    IEnumerable<string> GetAdditionalAccessory();

    IEnumerable<IArticle> GetArticles();

    IEnumerable<string> GetFastConnectors();

    /// <summary>
    /// Needs a full solution graph, a slot and a device, unlike Filter.
    /// </summary>
    IEnumerable<IArticle> GetFilteredArticles(ISolutionGraph solutionGraph, string catalogMlfb, Slot targetSlot, Device device);

    /// <returns>The list of graph path values. Per option graph name a dictionary of graph paths to their choice.</returns>
    IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetGraphPathValues(GraphPathValuesSelectMode selectMode = default);

    IEnumerable<string> GetMemoryCards();

    IEnumerable<string> GetNonInfeedAccessories();

    IEnumerable<string> GetSpringContacts();

    /// <summary>
    /// Checks by old rule engine, if the option is visible. If not in current reader context < false or not found < false.
    /// </summary>
    /// <param name="optionName">The option name as it exists on the graph.</param>
    bool IsOptionVisible(string optionName);

    /// <summary>
    /// Returns if the business object will be visible
    /// </summary>
    /// <param name="businessObject"></param>
    /// <returns></returns>
    bool IsVisible(IBusinessObject businessObject);

    /// <summary>
    /// Returns if the business object will be active
    /// </summary>
    /// <param name="businessObject"></param>
    /// <returns></returns>
    bool IsActive(IBusinessObject businessObject);

    /// <summary>
    /// Restores the selected item in the filter set. It prepares the feature option selection according to MLFB.
    /// </summary>
    /// <param name="mlfb"></param>
    void RestoreSelection(IEnumerable<string> mlfb);

    /// <summary>
    /// Restores the selected item in the filter set. It prepares the feature option selection according to IEnumerable &lt;KeyValuePair&lt;string, IScalarTypeDictionary&lt;string, object&gt;&gt;&gt; graphPathValues.
    /// </summary>
    /// <param name="graphPathValuesList">The values that are used to restore the filter selections. Use the method GetGraphPathValues() to obtain the values.</param>
    void RestoreSelection(IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValuesList);

    /// <summary>
    /// Runs the processor again with no other change.
    /// </summary>
    void SimplyRunProcessor();

    /// <summary>
    /// Switches the current accessory group to the specified targetGroup according. The targetGroup must be within the list that is retrieved by the method GetAccessoryGroups().
    /// After calls of this method, the method GetFilteredArticles() must be called to get the (grouped) list of articles.
    /// </summary>
    void SwitchAccessoryGroup(IBusinessObject? targetGroup);

    /// <summary>
    /// The selector picks one article from each option's candidates.
    /// </summary>
    IEnumerable<IArticle> GetArticlePerOption(Func<IEnumerable<IArticle>, IArticle> articleSelector);

    /// <summary>
    /// Counterpart to GetGraphPathValues, setting values of the same shape.
    /// </summary>
    void SetGraphPathValues(IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues);
}
