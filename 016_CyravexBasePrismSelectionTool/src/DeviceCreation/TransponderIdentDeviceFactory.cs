using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation;

/// <summary>
/// Factory for ident transponder devices; like the other simple factories, it only fixes the device
/// type.
/// </summary>
internal class TransponderIdentDeviceFactory : BasicDeviceFactory
{     /// <summary>
      /// Konstruktor
      /// </summary>
      /// <param name="localeAppComponent"></param>
      /// <param name="accessoryTypeService"></param>
      /// <param name="productService"></param>
      /// <param name="solutionGraph">Kontext</param>
      /// <param name="modifyExistingDevice">Gibt an ob ein bestehendes device geändert werden soll</param>
     public TransponderIdentDeviceFactory(ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService, IProductService productService, ISolutionGraph solutionGraph, bool modifyExistingDevice) : base(localeAppComponent, accessoryTypeService, productService, solutionGraph, modifyExistingDevice)
    {
    }

    /// <summary>
    /// The type id "IdentTransponder" differs from the class name, and lookups use this value.
    /// </summary>
    protected override string DeviceType => "IdentTransponder";

}
