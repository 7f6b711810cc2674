/*
 * Yields the area page, then the result page. As an iterator, it creates new page objects on every
 * enumeration, and only the area page receives the model.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Cyravex.Talnedor.Product.Braumat.Business.Structure.Components;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure;

public class PageFactory
{
   public static IEnumerable<Page> Create(BraumatModel model, ILocalizationService localizationService)
   {
      yield return new AreaPage(model, localizationService);
      yield return new ResultPage(localizationService);
   }
}
