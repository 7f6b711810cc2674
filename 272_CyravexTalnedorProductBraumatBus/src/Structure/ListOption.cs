/*
 * Base for options chosen from a list of ids. Subclasses map between the model and id strings, and
 * this class turns those ids into localized ListValue items.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure;

public abstract class ListOption : Option
{
   private readonly ILocalizationService _localizationService;

   protected ListOption(ILocalizationService localizationService) : base(localizationService)
   {
      _localizationService = localizationService;
   }

   protected abstract string GetValue();
   protected abstract IEnumerable<string> GetValues();
   protected abstract void SetValue(string value);

   public ListValue Value
   {
      get
      {
         var valueKey = GetValue();

         // Rebuilds every item, then returns the one whose id matches. The result is null when
         // GetValue returns null or an id that is not in the list.
         return Values.FirstOrDefault(v => v.Id == valueKey);
      }
      set
      {
         SetValue(value.Id);
      }
   }

   public IEnumerable<ListValue> Values => GetValues().Select(id => new ListValue(id, _localizationService));
}
