/*
 * Derives the mandatory software order lines for one area from the area's server kind, its
 * infrastructure counts and the model-wide delivery mode. Each line pairs an order number with a
 * count, and Values drops lines whose count is zero or less. The order numbers are the same
 * strings as the constants in the DVD and download mandatory classes of Mlfbs.Software, so both
 * must change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Cyravex.Talnedor.Product.Braumat.Business.Structure.Components;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Options;

public class MandatorySoftwareOption : Option
{
   private readonly AreaModel _areaModel;
   private readonly BraumatModel _braumatModel;

   protected override string HeaderId { get; } = "Braumat.Configure.NewAreaPopup.Software.SoftwareComponentsText";

   public override Guid Id { get; } = Guid.Parse("42EB8B4A-37EF-4389-8423-70B45A2CD6AC");

   public MandatorySoftwareOption(AreaModel areaModel, BraumatModel braumatModel, 
      ILocalizationService localizationService) : base(localizationService)
   {
      _areaModel = areaModel;
      _braumatModel = braumatModel;
   }

   /// <summary>
   /// Evaluated lazily: each enumeration reruns GetSoftware and builds a new Infrastructure from
   /// the current model.
   /// </summary>
   public IEnumerable<Software> Values => GetSoftware().Where(s => s.Count > 0);

   public override bool Visible => true;

   private IEnumerable<Software> GetSoftware()
   {
      var infrastructure = new Infrastructure(_areaModel.InfrastructureModel, LocalizationService);

      // For server kinds, a redundant server doubles the second line and the line counted from
      // NumberPcus. For example, RedundantServer with 3 PCUs gives multiplier 2, so those lines
      // get counts of 2 and 6; StandardServer gives 1 and 3.
      var multiplier = _areaModel.InfrastructureModel.ServerKind == ServerKind.RedundantServer ? 2 : 1;

      // Only Dvd and Download are handled. Any other delivery mode, or any server kind not named
      // in the switches, yields no lines.
      if (_braumatModel.DeliveryMode == DeliveryMode.Dvd)
      {
         switch (_areaModel.InfrastructureModel.ServerKind)
         {
            case ServerKind.StandardServer:
            case ServerKind.RedundantServer:
               yield return new Software("6DL5210-0AX28-0YA5", 1);
               yield return new Software("6DL5210-1BX28-0YA0", multiplier);
               yield return new Software("6DL5210-1SX28-0YB5", infrastructure.NumberClientsSingleArea.Value);
               yield return new Software("6DL5210-1CX28-0YB5", infrastructure.NumberClientsMultiArea.Value);
               yield return new Software("6DL5210-1EX28-0YB0", multiplier * infrastructure.NumberPcus.Value);
               break;
            // The lean case has no line that depends on the multiplier, and its last line is
            // counted from NumberPowerPacksPlus12.
            case ServerKind.Lean:
               yield return new Software("6DL5210-1HB28-0YA0", 1);
               yield return new Software("6DL5210-1SX28-0YB5", infrastructure.NumberClientsSingleArea.Value);
               yield return new Software("6DL5210-1CX28-0YB5", infrastructure.NumberClientsMultiArea.Value);
               yield return new Software("6DL5210-1HX28-0YF0", infrastructure.NumberPowerPacksPlus12.Value);
               break;
         }
      }
      else if (_braumatModel.DeliveryMode == DeliveryMode.Download)
      {
         // Mirrors the DVD branch line for line, using the download ids.
         switch (_areaModel.InfrastructureModel.ServerKind)
         {
            case ServerKind.StandardServer:
            case ServerKind.RedundantServer:
               yield return new Software("6DL5210-0AX28-0DA5", 1);
               yield return new Software("6DL5210-1BX28-0DA0", multiplier);
               yield return new Software("6DL5210-1SX28-0DB5", infrastructure.NumberClientsSingleArea.Value);
               yield return new Software("6DL5210-1CX28-0DB5", infrastructure.NumberClientsMultiArea.Value);
               yield return new Software("6DL5210-1EX28-0DB0", multiplier * infrastructure.NumberPcus.Value);
               break;
            case ServerKind.Lean:
               yield return new Software("6DL5210-1HB28-0DA0", 1);
               yield return new Software("6DL5210-1SX28-0DB5", infrastructure.NumberClientsSingleArea.Value);
               yield return new Software("6DL5210-1CX28-0DB5", infrastructure.NumberClientsMultiArea.Value);
               yield return new Software("6DL5210-1HX28-0DF0", infrastructure.NumberPowerPacksPlus12.Value);
               break;
         }
      }
   }
}
