namespace Shared.Project.Infrastructure.Interfaces;

/// <summary>
/// The array is static readonly, so the reference is fixed but its bytes can still be overwritten
/// by any caller; every user of this identifier shares the same eight bytes.
/// </summary>
public static class Copper
{
    /// <summary>
    /// Simply a UID for a drive.Component whose name is 'Connection cable'
    /// </summary>
    /// <remarks>Siemens.Sizer.Simotion.ControlUnit.Generated->LaptopConnectionCable->CableComponent->DbIdentifiable->Guid</remarks>
    public static readonly byte[] Component_Copper = [0x4B, 0xA3, 0x50, 0x64, 0x53, 0x67, 0x56, 0x6B];
}
