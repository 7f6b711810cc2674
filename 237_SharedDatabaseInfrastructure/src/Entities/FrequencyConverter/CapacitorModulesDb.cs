/*
 * Catalog record for a capacitor module, which CapacitorModuleLMCombiDb and
 * CapacitorModuleMMCombiDb refer to through their CapacitorModule reference.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class CapacitorModulesDb : IAutoGenerateId
{
    /// <summary>
    /// Empty body; every property keeps its default until it is set.
    /// </summary>
    public CapacitorModulesDb()
    {
    }

    public int Id { get; set; }
    public string OrderNumber { get; set; }
    public string ShortOptions { get; set; }
    public string ProductName { get; set; }
    /// <summary>
    /// Required, so it reads as 0 when unset, while the electrical and size values below are
    /// nullable.
    /// </summary>
    public double Capacitance { get; set; }
    public double? PowerLoss { get; set; }
    public int? DCLinkCurrentCarryingCapacity { get; set; }
    public int? CurrentCarryingCapacity24V { get; set; }
    public int? CurrentConsumption24V { get; set; }
    public double? Width { get; set; }
    public double? Height { get; set; }
    public double? Depth { get; set; }
    public string ProductDescription { get; set; }
    public string Installation { get; set; }
    public string Type { get; set; }
}
