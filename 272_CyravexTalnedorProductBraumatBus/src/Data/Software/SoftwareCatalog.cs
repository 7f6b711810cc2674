/*
 * Builds the software catalog as two titled groups, DVD and download. Each group holds one enabled
 * article per number from the software lists. SoftwareCatalogSelection marks as selected the
 * article whose number matches a given device software entry. Group titles are program texts
 * looked up by key when they are requested.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Software;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Software
{
  internal class SoftwareCatalog : CatalogFolder
  {
    protected internal SoftwareCatalog( string id, ILocalizationService localizationService ) : base( id )
    {
      var dvd = Mlfbs.Software.GetAllDvdSoftware();
      var download = Mlfbs.Software.GetAllDownloadSoftware();

      // Select is lazy, so each enumeration of a group creates new article objects. Selection
      // compares by Mlfb, which still works across these fresh objects.
      Add( new SoftwareGroup( dvd.Select( x => new SoftwareConfiguratorArticle( x ) ), "Braumat.DeviceType.Software.Catalog.Group.Dvd", localizationService ) );
      Add( new SoftwareGroup( download.Select( x => new SoftwareConfiguratorArticle( x ) ), "Braumat.DeviceType.Software.Catalog.Group.Download", localizationService ) );
    }
  }

  internal class SoftwareCatalogSelection : ICatalogSelection
  {
    private readonly DeviceSoftware _software;

    public SoftwareCatalogSelection( DeviceSoftware software )
    {
      _software = software;
    }

    public bool IsSelected( Catalog catalog )
    {
      // Groups and any other catalog nodes are never selected.
      if( catalog is not SoftwareConfiguratorArticle article )
        return false;

      return _software.Mlfb == article.Mlfb;
    }
  }

  internal class SoftwareConfiguratorArticle : CatalogArticle
  {
    public SoftwareConfiguratorArticle( string mlfb ) : base( mlfb )
    {
      // Every software article is enabled.
      IsEnabled = true;
    }
  }

  internal class SoftwareGroup : CatalogGrouping
  {
    private readonly IEnumerable<Catalog> _children;
    private readonly string _key;
    private readonly ILocalizationService _localizationService;

    public SoftwareGroup( IEnumerable<Catalog> children, string key, ILocalizationService localizationService )
    {
      _children = children;
      _key = key;
      _localizationService = localizationService;
    }

    /// <inheritdoc />
    public override IEnumerable<Catalog> GetItems()
    {
      return _children;
    }

    /// <inheritdoc />
    public override string GetTitle( CultureInfo cultureInfo )
    {
      // The culture argument is not passed on to the lookup, only the stored key.
      return _localizationService.GetProgramText( _key ).Text;
    }
  }
}
