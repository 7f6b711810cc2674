/*
 * Exposes an area's name as a text option that is always visible. Reads and writes go straight to
 * the AreaModel passed in, so an edit changes that model at once, with no validation here.
 */
using System;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Options;

internal class AreaNameOption : StringOption
{
   private readonly AreaModel _area;

   public override Guid Id { get; } = Guid.Parse("DB04F4EB-8F05-4C12-A245-F51C77CF9ED9");

   protected override string HeaderId { get; } = "Braumat.Configure.NewAreaPopup.Name";

   public AreaNameOption(AreaModel area, ILocalizationService localizationService) : base(localizationService)
   {
      _area = area;
   }

   public override bool Visible => true;

   public override string Value
   {
      get => _area.Name;
      set => _area.Name = value;
   }
}
