/*
 * Describes a signal cable by order number, type and shared general data, with an optional cabinet
 * bushing mounting flange id and its AddArticleDb navigation.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.CablesNew;

public class SignalCableDb
{
    public string OrderNumber { get; set; } = null!;
    public CableGeneralDb CableGeneral { get; set; } = null!;
    public SignalCableTypeDb Type { get; set; }
    public string? CabinetBushingMountingFlangeId { get; set; }
    public AddArticleDb CabinetBushingMountingFlange { get; set; } = null!;
}
