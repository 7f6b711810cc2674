/*
 * Help text and URI for each series; ProductId is nullable, so a link may name no product.
 */
namespace Shared.Database.Infrastructure.Entities.Help;

public class ConfigurableLinkDb
{
    public int Id { get; set; }
    public int SeriesId { get; set; }
    public int? ProductId { get; set; }
    public string HelpPageText { get; set; }
    public string HelpPageUri { get; set; }
}
