using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Specific.IoSystems.Isp;

/// <summary>
///     Provides access to all Slot names of the ET200SP base unit.
/// </summary>
public interface IEt200IspSlotNames
{
    /// <summary>
    /// Every list depends on a redundancy flag. For electronic modules, the flag refers to the
    /// interface module.
    /// </summary>
    IEnumerable<string> ElectronicModuleSlotNames(bool redundantInterfaceModule);
    IEnumerable<string> InterfaceModuleSlotNames(bool redundant);
    IEnumerable<string> PowerSupplySlotNames(bool redundant);
}
