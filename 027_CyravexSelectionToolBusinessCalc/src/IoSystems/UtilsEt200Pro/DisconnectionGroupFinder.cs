/*
 * Splits each rack of a device into disconnection groups by walking its slots in order. A module
 * in the Fswitch or RepairSwitchSaftyLocal group opens a group, and an empty slot or a
 * PowermoduleElectronic module closes it. Modules seen while a group is open, the opener included,
 * become its members. The per-rack lists and the open flag are instance state shared by the
 * private helpers and reset for every rack.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Calculation.IoSystems.UtilsEt200Pro;

internal class DisconnectionGroupFinder
{
    private readonly IList<DisconnectingGroupModule> _disconnectionGroupsOnRack;
    private readonly IList<Module> _moduleList;
    private bool _disconnectionGroupIsOpen;

    public DisconnectionGroupFinder()
    {
        _moduleList = new List<Module>();
        _disconnectionGroupsOnRack = new List<DisconnectingGroupModule>();
        _disconnectionGroupIsOpen = false;
    }

    #region Public Methods

    public IEnumerable<DisconnectingGroupModule> GetDisconnectionGroups(Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        var disconnectionGroups = new List<DisconnectingGroupModule>();

        foreach (var rack in solutionGraph.GetRacks(device))
        {
            disconnectionGroups.AddRange(GetDisconnectionGroupsOnRack(rack, solutionGraph, productService));
        }

        return disconnectionGroups;
    }

    #endregion

    #region Private Methods

    private IEnumerable<DisconnectingGroupModule> GetDisconnectionGroupsOnRack(Rack rack, ISolutionGraph solutionGraph, IProductService productService)
    {
        // Reset for each rack, so group numbering starts again at 1 on every rack; the caller
        // copies the returned list before the next rack clears it.
        _disconnectionGroupsOnRack.Clear();
        _moduleList.Clear();
        _disconnectionGroupIsOpen = false;

        foreach (var slot in solutionGraph.GetSlots(rack))
        {
            var module = solutionGraph.GetModule(slot);
            if (IsDisconnectionGroupFinisher(module, productService))
            {
                CloseDisconnectionGroup();
            }

            if (IsDisconnectionGroupOpener(module, productService))
            {
                OpenDisconnectionGroup(module);
            }

            // Runs after the open step, so the opener is its own group's first member, and a
            // finisher joins only if it also opens a group. Example: slots Fswitch A, B,
            // PowermoduleElectronic C, D give group 1 with A and B, and D stays ungrouped.
            AddToCurrentDisconnectionGroup(module);
        }

        // Closes a group still open after the last slot so that its members are stored.
        CloseDisconnectionGroup();
        return _disconnectionGroupsOnRack;
    }

    private void AddToCurrentDisconnectionGroup(Module module)
    {
        if (null == module || !_disconnectionGroupIsOpen)
        {
            return;
        }

        _moduleList.Add(module);
    }

    private void CloseDisconnectionGroup()
    {
        if (!_disconnectionGroupIsOpen)
        {
            return;
        }

        if (_moduleList.Any() && _disconnectionGroupsOnRack.Any())
        {
            _disconnectionGroupsOnRack.Last().Modules = new List<Module>(_moduleList);
        }

        _moduleList.Clear();
        _disconnectionGroupIsOpen = false;
    }

    private static bool IsDisconnectionGroupFinisher(Module module, IProductService productService)
    {
        return null == module || productService.IsMemberOfArticleGroup(module.Mlfb, "PowermoduleElectronic");
    }

    private static bool IsDisconnectionGroupOpener(Module module, IProductService productService)
    {
        return null != module && (productService.IsMemberOfArticleGroup(module.Mlfb, "Fswitch") || productService.IsMemberOfArticleGroup(module.Mlfb, "RepairSwitchSaftyLocal"));
    }

    private void OpenDisconnectionGroup(Module module)
    {
        // A second opener inside an open group starts no new group and is only added as a member.
        if (_disconnectionGroupIsOpen)
        {
            return;
        }

        _disconnectionGroupsOnRack.Add(new DisconnectingGroupModule(module, _disconnectionGroupsOnRack.Count + 1));

        _disconnectionGroupIsOpen = true;
    }

    #endregion
}
