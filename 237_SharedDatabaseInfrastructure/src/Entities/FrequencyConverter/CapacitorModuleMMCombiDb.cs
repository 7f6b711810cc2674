/*
 * Same shape as CapacitorModuleLMCombiDb; only the type keeps these links apart from that set.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class CapacitorModuleMMCombiDb
{
    public int Id { get; set; }
    public string CMOrderNumber { get; set; }
    public string CMShortOptions { get; set; }
    public string DeviceOrderNumber { get; set; }
    public string DeviceShortOptions { get; set; }

    public CapacitorModulesDb CapacitorModule { get; set; }
}
