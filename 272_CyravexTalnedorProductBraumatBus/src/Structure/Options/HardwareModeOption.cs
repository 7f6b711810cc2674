/*
 * Yes/No choice of whether an area uses hardware, written to that area's HardwareModel. Setting it
 * also updates the IsHardwareOptionVisible flag that this option exposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Options;

public class HardwareModeOption : ListOption
{
   private static readonly Dictionary<string, HardwareMode> Mapping = new()
   {
      { "Braumat.Configure.NewAreaPopup.Hardware.UseHardwareOptionYes", HardwareMode.Yes },
      { "Braumat.Configure.NewAreaPopup.Hardware.UseHardwareOptionNo", HardwareMode.No }
   };

   private readonly AreaModel _areaModel;

   public HardwareModeOption(AreaModel areaModel, ILocalizationService localizationService) 
      : base(localizationService)
   {
      _areaModel = areaModel;
   }

   protected override string HeaderId { get; } = "Braumat.Configure.NewAreaPopup.Hardware.UseHardwareText";

   public override Guid Id { get; } = Guid.Parse("C1052691-DF3A-4AE7-A784-B172A1237B0B");

   public override bool Visible => true;

   public bool IsHardwareOptionVisible => _areaModel.HardwareModel.IsHardwareOptionVisible;

   protected override string GetValue()
   {
      return Mapping.FirstOrDefault(k => k.Value == _areaModel.HardwareModel.HardwareMode).Key;
   }

   protected override IEnumerable<string> GetValues()
   {
      return Mapping.Keys;
   }

   protected override void SetValue(string value)
   {
      // An unknown id throws KeyNotFoundException here, before the flag is changed.
      _areaModel.HardwareModel.HardwareMode = Mapping[value];
      // Reads back the mode just stored, so the flag is true only for the entry listed first in
      // Mapping, the Yes one. For example, choosing the No id stores HardwareMode.No, GetValue
      // then returns the No key, and the flag becomes false.
      _areaModel.HardwareModel.IsHardwareOptionVisible = GetValue() == Mapping.Keys.First();
   }
}
