/*
 * Base for numeric options: subclasses supply the bounds, the step and a readable and writable
 * value. Nothing here checks Value against Min, Max or Step.
 */
using Cyravex.Talnedor.Product.Braumat.Business.Localization;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure;

public abstract class IntegerOption : Option
{
   public abstract int Max { get; }
   public abstract int Min { get; }
   public abstract int Step { get; }
   public abstract int Value { get; set; }

   protected IntegerOption(ILocalizationService localizationService) : base(localizationService)
   {
   }
}
