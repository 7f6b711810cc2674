/*
 * Pairs a list id with its localized text. The text is looked up once, in the constructor, and
 * Text reads that stored ProgramText.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure;

public class ListValue
{
   private readonly ProgramText _text;

   public ListValue(string id, ILocalizationService localizationService)
   {
      Id = id;
      LocalizationService = localizationService;
      _text = localizationService.GetProgramText(id);
   }

   public string Id { get; }

   protected ILocalizationService LocalizationService { get; }

   public virtual string Text => _text.Text;
}
