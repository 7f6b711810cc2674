/*
 * Static entry point that wraps an area's model and the localization service in an Area; each call
 * returns a new instance.
 */
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Cyravex.Talnedor.Product.Braumat.Business.Structure.Components;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure;

public class AreaFactory
{
   public static Area Create(AreaModel model, ILocalizationService localizationService)
   {
      return new Area(model, localizationService);
   }
}
