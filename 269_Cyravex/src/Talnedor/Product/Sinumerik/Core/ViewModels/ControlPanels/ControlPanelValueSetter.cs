/*
 * Gives the catalog popup a starting count per article for one panel item, found by id in the
 * shared model. Accessory counts with the article's Mlfb are summed, and the article default is
 * used when the item is missing or the sum is zero. Min and max are left unbounded.
 */
using System;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.ControlPanels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.ControlPanels;

internal class ControlPanelValueSetter : ICatalogValueSetter
{
    private readonly Guid _itemId;
    private readonly ControlPanelModel _model;

    public ControlPanelValueSetter(ControlPanelModel model, Guid itemId)
    {
        _model = model;
        _itemId = itemId;
    }

    public int? GetValue(Catalog catalog)
    {
        var catalogArticle = (ControlPanelConfiguratorArticle)catalog;

        var item = _model.Items.FirstOrDefault(x => x.Id == _itemId);
        if (item is null)
        {
            return catalogArticle.DefaultValue;
        }

        // Several accessories with the same Mlfb are added together, e.g. counts 2 and 3 give 5.
        var count = item.Accessories.Where(a => a.Mlfb == catalogArticle.Mlfb).Sum(a => a.Count);
        return count == 0
            ? catalogArticle.DefaultValue
            : count;
    }

    public int? GetMin(Catalog catalog) => null;

    public int? GetMax(Catalog catalog) => null;
}
