/*
 * Holds the text ids for the popup's header, description, button and empty-result message.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;

public class PopupConfiguratorTextIds
{
    public string Header { get; set; }

    public string Description { get; set; }

    public string Button { get; set; }

    public string ResultEmpty { get; set; }
}
