/*
 * Pairs an adapter cable order number with its shared general cable data.
 */
namespace Shared.Database.Infrastructure.Entities.CablesNew;

public class AdapterCableDb
{
    public string OrderNumber { get; set; } = null!;

    public CableGeneralDb CableGeneral { get; set; } = null!;
}
