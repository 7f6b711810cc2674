/*
 * Sealed link from a BrakingModuleDb, matched through its string Id, to a device order number and
 * short options; BrakingModule holds the linked object.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public sealed class BrakingModuleCombinationDb : IAutoGenerateId
{
    public int Id { get; set; }
    public string BrakingModuleId { get; set; }
    public string DeviceOrderNumber { get; set; }
    public string DeviceShortOptions { get; set; }

    public BrakingModuleDb BrakingModule { get; set; }
}
