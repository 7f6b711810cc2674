/*
 * Links a CapacitorModulesDb, named by CMOrderNumber and CMShortOptions, to a device order number
 * and short options; CapacitorModule holds the linked object.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class CapacitorModuleLMCombiDb
{
    public int Id { get; set; }
    public string CMOrderNumber { get; set; }
    public string CMShortOptions { get; set; }
    public string DeviceOrderNumber { get; set; }
    public string DeviceShortOptions { get; set; }

    public CapacitorModulesDb CapacitorModule { get; set; }
}
