/*
 * Treats a catalog entry as selected only when it is a ControlPanelConfiguratorArticle whose Mlfb
 * string equals the one given at construction.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.ControlPanels;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.ControlPanels;

internal class AddControlPanelSelection : ICatalogSelection
{
    public string Mlfb { get; set; }

    public AddControlPanelSelection(string selectedMlfb)
    {
        Mlfb = selectedMlfb;
    }

    public bool IsSelected(Catalog catalog)
    {
        if(catalog is not ControlPanelConfiguratorArticle controlPanel)
        {
            return false;
        }

        // The Mlfb property can be reassigned after construction, and the comparison uses whatever
        // value it holds when this runs.
        return Mlfb == controlPanel.Mlfb;
    }
}
