/*
 * Describes one hub by order number, with optional short options, names, description, 24 V
 * consumption and dimensions.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class DriveCliqHubDb : IAutoGenerateId
{
    public int Id { get; set; }
    public string OrderNumber { get; set; } = null!;
    public string? ShortOptions { get; set; }
    public string? ShortName { get; set; }
    public string? Description { get; set; }
    /// <summary>
    /// This value is nullable, so a missing value stays distinct from zero.
    /// </summary>
    public double? ElectronicsCurrentConsumption24V { get; set; }
    public double? Width { get; set; }
    public double? Height { get; set; }
    public double? Depth { get; set; }
}
