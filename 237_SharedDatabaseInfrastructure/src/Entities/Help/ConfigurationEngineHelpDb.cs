/*
 * Help entry for an option id and an option value id, holding a page URI, image and text URIs and
 * tooltip text as plain strings.
 */
namespace Shared.Database.Infrastructure.Entities.Help;

public class ConfigurationEngineHelpDb
{
    public int Id { get; set; }
    public string OptionId { get; set; }
    public string OptionValueId { get; set; }
    public string HelpPageUri { get; set; }
    public string ImageHelpUri { get; set; }
    public string TextHelpUri { get; set; }
    public string TooltipHelpText { get; set; }
}
