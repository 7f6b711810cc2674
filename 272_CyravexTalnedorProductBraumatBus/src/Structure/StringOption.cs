/*
 * Base for free-text options; subclasses decide where Value is read from and written to.
 */
using Cyravex.Talnedor.Product.Braumat.Business.Localization;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure;

public abstract class StringOption : Option
{
   public abstract string Value { get; set; }

   protected StringOption(ILocalizationService localizationService) : base(localizationService)
   {
   }
}
