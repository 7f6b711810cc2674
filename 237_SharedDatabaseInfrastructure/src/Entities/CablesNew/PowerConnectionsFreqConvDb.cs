/*
 * Links an order number with optional short options to a basic cable order number. It adds
 * optional add articles, hint text and a compensation value.
 */
namespace Shared.Database.Infrastructure.Entities.CablesNew;

public class PowerConnectionsFreqConvDb
{
    public string OrderNumber { get; set; } = null!;
    public string? ShortOptions { get; set; }
    public string BasicCableOrderNumber { get; set; } = null!;
    public string? BasicCableAddArticles { get; set; }
    public string? BasicCableHintMessage { get; set; }
    public double? ConnectionPointCompensation { get; set; }
}
