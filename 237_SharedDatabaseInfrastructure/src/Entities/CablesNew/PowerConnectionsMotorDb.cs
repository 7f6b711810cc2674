/*
 * Links a motor, selected by an optional order number and by included and excluded short options,
 * to a basic cable order number. Unlike most entities here, OrderNumber is nullable; flags record
 * whether extensions are allowed and whether only the cable tail applies.
 */
namespace Shared.Database.Infrastructure.Entities.CablesNew;

public class PowerConnectionsMotorDb
{
    public string? OrderNumber { get; set; }
    public string? ShortOptions { get; set; }
    public string BasicCableOrderNumber { get; set; } = null!;
    public string? ShortOptionsExcluded { get; set; }
    public double? CableTailLength { get; set; }
    public string? BasicCableAddArticles { get; set; }
    public string? AdapterCableOrderNumber { get; set; }
    public bool ExtensionAllowed { get; set; }
    public string? BasicCableHintMessage { get; set; }
    public bool CableTailOnly { get; set; }
}
