/*
 * Lets the user pick the model-wide delivery mode from two localized entries, one for download and
 * one for DVD.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Options;

public class DeliveryModeOption : ListOption
{
   /// <summary>
   /// Text ids map to enum values, and lookups run in both directions, so each value must appear
   /// under exactly one key.
   /// </summary>
   private static readonly Dictionary<string, DeliveryMode> Mapping = new()
   {
      { "Braumat.Configure.Areas.Software.Download", DeliveryMode.Download },
      { "Braumat.Configure.Areas.Software.Dvd", DeliveryMode.Dvd }
   };

   private readonly BraumatModel _model;

   public DeliveryModeOption(BraumatModel model, ILocalizationService localizationService) : base(localizationService)
   {
      _model = model;
   }

   protected override string HeaderId { get; } = "Braumat.Configure.Areas.Software.DeliveryText";

   public override Guid Id { get; } = Guid.Parse("DB04F4EB-8F05-4C12-A245-F51C77CF9ED9");

   public override bool Visible => true;

   protected override string GetValue()
   {
      // Reverse lookup: returns the key whose value equals the current mode, or null when none
      // does, in which case Value becomes null.
      return Mapping.FirstOrDefault(k => k.Value == _model.DeliveryMode).Key;
   }

   protected override IEnumerable<string> GetValues()
   {
      return Mapping.Keys;
   }

   protected override void SetValue(string value)
   {
      // An id that is not in Mapping throws KeyNotFoundException.
      _model.DeliveryMode = Mapping[value];
   }
}
