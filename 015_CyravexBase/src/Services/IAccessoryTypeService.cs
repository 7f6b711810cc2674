#nullable enable

using System;
using System.Collections.Generic;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition;
using Cyravex.Base.Locale;
using Cyravex.Business.ProductDefinition.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.XGraph;

namespace Cyravex.Base.Services;

/// <summary>
/// Creates accessory type readers and keeps the accessory selections per accessory type and device
/// type.
/// </summary>
public interface IAccessoryTypeService
{
    /// <summary>
    /// Adding a selection is separate from raising AccessoriesSelectionUpdated.
    /// </summary>
    void AddAccessoriesSelection(AccessoriesSelectionItem accessoriesSelectionItem);

    /// <summary>
    /// Calculates the list of accessory mlfbs which are suitable for the MLFB.
    /// Based on the current Device/Slot selection.
    /// </summary>
    /// <param name="device">The device that shall be used as basis.</param>
    /// <param name="slot">The target slot which shall accept the new configuration.</param>
    /// <param name="articleMlfb">The MLFB of the article that should be configured.</param>
    /// <returns>A list of mlfbs.</returns>
    IEnumerable<string> CalculateAccessoryMlfbs(Device device, Slot slot, string articleMlfb);

    /// <summary>
    /// targetSlot may be null, but the device and the solution graph are required.
    /// </summary>
    void FilterAccessoriesType(XGraph.IXGraph accessoryTypeGraph, IEnumerable<IBusinessObject> accessoryGroups, string accessoryType, ISolutionGraph solutionGraph, string catalogMlfb, Slot? targetSlot, Device device);

    /// <summary>
    /// Takes any number of MLFBs and returns the accessory types that apply to them.
    /// </summary>
    List<string> GetAccessoriesTypes(params string[] mlfbs);

    /// <summary>
    /// Each overload returns a reader; separate accessory types need separate readers because
    /// readers hold state.
    /// </summary>
    IAccessoryTypeReader GetAccessoryTypeReader(string mlfb);

    /// <summary>
    /// The input options set the reader's starting option values.
    /// </summary>
    IAccessoryTypeReader GetAccessoryTypeReader(string mlfb, IEnumerable<KeyValuePair<string, object>> inputOptions);

    /// <summary>
    /// Builds the reader on an existing processable graph.
    /// </summary>
    IAccessoryTypeReader GetAccessoryTypeReader(string mlfb, ProcessableGraph currentGraph);

    /// <summary>
    /// Returns null when there is no choice for this accessory type and device type.
    /// </summary>
    AccessoriesSelectionItem? GetExistingAccessoryChoice(string accessoryType, string deviceType);

    string GetLocaleText(object obj, TextTypes textType);

    /// <summary>
    /// Indicates whether the current selection for the <paramref name="accessoryType"/> bound <paramref name="deviceType"/> exists
    /// or not.
    /// </summary>
    /// <param name="accessoryType">The accessory type.</param>
    /// <param name="deviceType">The device type.</param>
    /// <returns><c>true</c> if an accessory for the type has been found; otherwise <c>false</c>.</returns>
    bool HasAccessoriesSelection(string accessoryType, string deviceType);

    /// <summary>
    /// The solution graph may be null, while mlfb and targetSlot are required.
    /// </summary>
    bool HasAccessoriesType(ISolutionGraph? solutionGraph, string mlfb, Slot targetSlot);

    /// <returns>True, if the accessoryGroup is visible AND activated. False otherwise.</returns>
    bool IsSelectedAccessoryGroup(IBusinessObject accessoryGroup);

    /// <summary>
    /// Maps the Language and InfeedLinkSystem for the accessory type.
    /// </summary>
    /// <param name="accessoryType"></param>
    /// <param name="catalogMlfb"></param>
    /// <param name="accessoryMlfbs"></param>
    /// <param name="device"></param>
    /// <param name="slot"></param>
    /// <param name="solutionGraph"></param>
    /// <returns></returns>
    IEnumerable<string> MapAccessoryMlfbs(string accessoryType, string catalogMlfb, IEnumerable<string> accessoryMlfbs, Device device, Slot slot, ISolutionGraph solutionGraph);

    /// <summary>
    /// Raises AccessoriesSelectionUpdated for the selection stored under this key.
    /// </summary>
    void RaiseAccessoriesSelectionUpdated(string accessoryType, string deviceType);

    /// <summary>
    /// Triggered on accessory selection update. Is used to update the visual representation in the device tile.
    /// </summary>
    event Action<AccessoriesSelectionItem>? AccessoriesSelectionUpdated;

    /// <summary>
    /// Removes the choice stored under this accessory type and device type.
    /// </summary>
    void RemoveAccessoriesChoice(string accessoryType, string deviceType);
}
