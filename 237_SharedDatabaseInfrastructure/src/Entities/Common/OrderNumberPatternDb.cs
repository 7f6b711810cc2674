/*
 * Stores a Pattern string for each combination of table name and order number prefix, with an
 * integer Id.
 */
namespace Shared.Database.Infrastructure.Entities.Common;

public class OrderNumberPatternDb : IAutoGenerateId
{
    public int Id { get; set; }
    
    public string Table { get; set; } = null!;
    public string OrderNumberPrefix { get; set; } = null!;
    public string Pattern { get; set; } = null!;
}
