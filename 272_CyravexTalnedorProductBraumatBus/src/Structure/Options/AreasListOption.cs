/*
 * Lists the model's areas as items, one per area in model order, each with the area's Id as a
 * string. GetValue returns null and no area id string is null, so Value reads as null. SetValue
 * leaves the model unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Options;

public class AreasListOption : ListOption
{
   private readonly BraumatModel _model;

   public AreasListOption(BraumatModel model, ILocalizationService localizationService) : base(localizationService)
   {
      _model = model;
   }

   protected override string HeaderId { get; } = "Braumat.Configure.Areas.Areas.DefineAreasText";

   public override Guid Id { get; } = Guid.Parse("1CFD223B-33DA-4299-A98F-EC2CA08902D1");

   public override bool Visible => true;

   protected override string GetValue()
   {
      return null;
   }

   protected override IEnumerable<string> GetValues()
   {
      return _model.Areas.Select(a => a.Id.ToString());
   }

   protected override void SetValue(string value)
   {
   }
}
