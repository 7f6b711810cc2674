/*
 * Applies a catalog popup choice to the software list. Execute takes the first selection with a
 * positive count, or else the first selection, and merges entries by article number. When another
 * entry already has that number, quantities are combined into it, and the edited entry is removed
 * if there is one. Otherwise the edited entry takes the new number, or a new entry is added.
 */
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Software;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Software
{
  public class SoftwareResult
  {
    private readonly SoftwareDeviceModel _model;
    private readonly CatalogPopupResult _popupResult;

    public SoftwareResult( CatalogPopupResult popupResult, SoftwareDeviceModel model )
    {
      _popupResult = popupResult;
      _model = model;
    }

    private void ChangeQuantityAndSummarizeExisting( DeviceSoftware existingArticle, DeviceSoftware device )
    {
      // Example: an edited entry of 2 merged into an existing entry of 3 leaves one entry of 5,
      // and the edited entry is removed.
      existingArticle.Quantity += device.Quantity;
      _model.SoftwareList.Remove( device );
    }

    private static void ChangeQuantity( DeviceSoftware existingArticle, CatalogResult selection )
    {
      // A new pick of an existing number only raises that entry's quantity by the selected count.
      existingArticle.Quantity += selection.Count;
    }

    public void Execute( DeviceSoftware device )
    {
      // First() throws when the popup returned no selections at all.
      var selection = _popupResult.Selections.FirstOrDefault( x => x.Count > 0 ) ?? _popupResult.Selections.First();

      if( selection.Item is not SoftwareConfiguratorArticle selectedItem )
        return;

      // Excluding device itself means that picking its own number again falls through to the
      // in-place branch and leaves the quantity unchanged.
      DeviceSoftware? existingArticle = _model.SoftwareList.FirstOrDefault( x => x.Mlfb == selectedItem.Mlfb && x != device );
      if( existingArticle != null )
      {
        if( device != null )
          ChangeQuantityAndSummarizeExisting( existingArticle, device );
        else
          ChangeQuantity( existingArticle, selection );
        return;
      }
      // No other entry has this Mlfb: an edited entry takes it in place, keeping its quantity;
      // otherwise a new one is added with the bounds 0 to 99.
      if( device != null )
      {
        device.Mlfb = selectedItem.Mlfb;
        return;
      }
      device = new DeviceSoftware
      {
        Maximum = 99,
        Minimum = 0,
        Mlfb = selectedItem.Mlfb,
        Quantity = selection.Count
      };
      _model.SoftwareList.Add( device );
    }
  }
}
