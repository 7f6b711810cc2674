/*
 * Base for every configurator option. It holds the localization service, and each read of Header
 * looks up the text for the subclass's HeaderId again instead of caching it.
 */
using System;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure;

public abstract class Option
{
   protected readonly ILocalizationService LocalizationService;

   protected Option(ILocalizationService localizationService)
   {
      LocalizationService = localizationService;
   }

   protected abstract string HeaderId { get; }

   public abstract Guid Id { get; }

   public string Header => LocalizationService.GetProgramText(HeaderId).Text;

   public abstract bool Visible { get; }
}
