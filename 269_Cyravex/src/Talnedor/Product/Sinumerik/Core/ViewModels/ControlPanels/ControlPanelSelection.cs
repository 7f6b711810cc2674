/*
 * Decides whether a catalog entry is the article chosen for one control panel item. The item is
 * looked up by Id in the model on every call, so later edits to that item count.
 */
using System;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.ControlPanels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.ControlPanels;

internal class ControlPanelSelection : ICatalogSelection
{
    private readonly Guid                _itemId;
    private readonly ControlPanelModel _model;

    public ControlPanelSelection(ControlPanelModel model, Guid itemId)
    {
        _model = model;
        _itemId = itemId;
    }

    public bool IsSelected(Catalog catalog)
    {
        if(catalog is not ControlPanelConfiguratorArticle controlPanel)
        {
            return false;
        }

        // This is false when the item is no longer in the model, as well as when the catalog entry
        // is not a control panel configurator article.
        var item = _model.Items.FirstOrDefault(x => x.Id == _itemId);
        if(item == null)
        {
            return false;
        }

        return item.Mlfb == controlPanel.Mlfb;
    }
}
