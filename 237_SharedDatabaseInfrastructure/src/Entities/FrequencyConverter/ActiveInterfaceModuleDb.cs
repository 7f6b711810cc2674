/*
 * Holds catalog data for one active interface module, keyed by order number and short options,
 * with power loss, 24 V consumption, accessory identifiers, dimensions and rated power.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class ActiveInterfaceModuleDb : IAutoGenerateId
{
    public int Id { get; set; }
    public string OrderNumber { get; set; }
    public string ShortOptions { get; set; }
    public string SeriesDescription { get; set; }
    public string SeriesShortDescription { get; set; }
    /// <summary>
    /// Non-nullable, so an unset value reads as 0, unlike the nullable fields.
    /// </summary>
    public double PowerLoss { get; set; }
    public double? ElectronicsCurrentConsumption24V { get; set; }
    public string ShieldConnectionPlate { get; set; }
    public string AdapterSet { get; set; }
    public double? Width { get; set; }
    public double? Height { get; set; }
    public double? Depth { get; set; }
    public double? PRated { get; set; }
}
