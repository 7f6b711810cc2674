/*
 * Contract for keeping the arrangement order of devices inside a DC link group: recording a
 * device's position, reading or removing the stored order, and saving or resetting it. The Fix
 * methods repair the order after a motor module connection change, a deleted line module base
 * type, or a changed braking or capacitor module selection.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.Plugin.Mediator;

namespace Desktop.Common.PlugIn.Types;

public interface IDcLinkArrangementAdapter
{
    void AddArrangementOrderInformation(IExtensibleGroup dcLink, string deviceId);

    IList<ArrangementOrderData> GetArrangementOrder(IReadOnlyExtensibleGroup dcLink);

    void RemoveArrangementOrder(IExtensibleGroup dcLink);

    void FixArrangementIfItHasIssues(IExtensibleGroup dcLink);

    void FixMotorModulesWhenDMMConnectionChanged(IExtensibleGroup dcLink, IGraph graph, IReadOnlyDevice changedMotorModule);

    void FixLineModulesWhenBaseTypeDeleted(IExtensibleGroup dcLink);

    void FixBrakingModuleWhenSelectionChanged(IExtensibleGroup dclink);

    void FixCapacitorModuleWhenSelectionChanged(IExtensibleGroup dclink);

    /// <summary>
    /// This overload also names the device that the added device is connected to.
    /// </summary>
    void AddArrangementOrderInformation(IExtensibleGroup dcLink, string deviceId, string connectedDeviceId);

    void SaveArrangementInfo(ArrangementOrderData arrangementOrder, IExtensibleGroup dcLink, IGraphChangeDispatcher dispatcher, IGraph graph);

    void ResetArrangement(IExtensibleGroup dcLink);
}
