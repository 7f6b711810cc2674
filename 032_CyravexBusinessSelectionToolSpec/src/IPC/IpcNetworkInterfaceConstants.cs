/*
 * Constants for an IPC network interface: hardware config subslot 1, 125 slaves or 32 PROFIBUS
 * slaves, and master and slave role flags.
 */
namespace Cyravex.Business.SelectionTool.Specific.IPC;

public struct IpcNetworkInterfaceConstants
{
    // HW Config-File:
    public const int HwConfigSubSlot = 1;
    public const int Slaves = 125;
    public const int ProfibusSlaves = 32;

    public const bool IsMaster = true;
    public const bool IsSlave = true;
    public const bool IsProfibusSlave = false;
}
