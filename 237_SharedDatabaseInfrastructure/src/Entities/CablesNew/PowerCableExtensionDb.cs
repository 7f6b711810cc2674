/*
 * Pairs an extension power cable order number with its general cable data.
 */
namespace Shared.Database.Infrastructure.Entities.CablesNew;

public class PowerCableExtensionDb
{
    public string OrderNumber { get; set; } = null!;

    public CableGeneralDb CableGeneral { get; set; }
}
