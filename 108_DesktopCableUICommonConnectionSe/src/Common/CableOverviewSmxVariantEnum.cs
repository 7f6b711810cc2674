using Shared.Cable.DomainModel;

namespace Desktop.Cable.UI.Common.ConnectionSelection.Common;

public enum CableOverviewSmxVariant
{
   NoSmx,
   Simple,
   Smc40Slot1,
   Smc40Slot2,
   Sme12xTemperatureAndEncoder,
   Sme12xTemperature,
}

public static class CableOverviewSmxVariantEnumExtension
{
   /// <summary>
   /// Gets the CableOverviewSmxVariant. this enum is unique for the Cable overview.
   /// </summary>
   /// <param name="cableConnectionType">The cable connection type.</param>
   /// <param name="signalConnectionType">The signal connection type.</param>
   /// <param name="useSecondSmxSlot">The use second SMX slot.</param>
   /// <returns>The overview variant for the smx </returns>
   public static CableOverviewSmxVariant GetSmxVariant(this CableConnectionType cableConnectionType,
      SignalConnectionType signalConnectionType,
      bool? useSecondSmxSlot)
   {
      // The SMC40 check runs first, so this signal type never falls through to the SME12x branches
      // or the default.
      if (signalConnectionType == SignalConnectionType.SIG_SMC40)
      {
         // A null slot flag means no slot was chosen, which gives the plain variant; true picks
         // slot 2 and false picks slot 1.
         return useSecondSmxSlot == null ? CableOverviewSmxVariant.Simple :
            ((bool) useSecondSmxSlot ? CableOverviewSmxVariant.Smc40Slot2 : CableOverviewSmxVariant.Smc40Slot1);
      }

      // The Ric and Abs encoder types both map to the same overview variant, so the overview does
      // not tell them apart.
      if (signalConnectionType == SignalConnectionType.SIG_SME120 ||
          signalConnectionType == SignalConnectionType.SIG_SME125)
      {
         return CableOverviewSmxVariant.Sme12xTemperatureAndEncoder;
      }

      if (signalConnectionType == SignalConnectionType.SIG_TEMPERATURE_SME120 ||
          signalConnectionType == SignalConnectionType.SIG_TEMPERATURE_SME125)
      {
         return CableOverviewSmxVariant.Sme12xTemperature;
      }

      // Every other signal type, including a not-available one, gives the plain variant; the cable
      // connection type is never read.
      return CableOverviewSmxVariant.Simple;
   }

   /// <summary>
   /// Determines whether the specified SMX variant is a single slot SMX.
   /// </summary>
   /// <param name="smxVariant">The SMX variant.</param>
   /// <returns>
   ///   <c>true</c> if the specified SMX variant is a single slot SMX; otherwise, <c>false</c>.
   /// </returns>
   public static bool IsSingleSlotSmx(this CableOverviewSmxVariant smxVariant) =>
      smxVariant switch
      {
         CableOverviewSmxVariant.Smc40Slot1 => false,
         CableOverviewSmxVariant.Smc40Slot2 => false,
         CableOverviewSmxVariant.Sme12xTemperatureAndEncoder => false,
         _ => true
      };

   /// <summary>
   /// Determines whether the specified SMX variant is a dual slot SMX.
   /// </summary>
   /// <param name="smxVariant">The SMX variant.</param>
   /// <returns>
   ///   <c>true</c> if the specified SMX variant is a dual slot SMX; otherwise, <c>false</c>.
   /// </returns>
   public static bool IsDualSlotSmx(this CableOverviewSmxVariant smxVariant) =>
      smxVariant switch
      {
         CableOverviewSmxVariant.Smc40Slot1 => true,
         CableOverviewSmxVariant.Smc40Slot2 => true,
         _ => false
      };

   /// <summary>
   /// Determines if the specified SMX variant is a dual connection SMX
   /// </summary>
   /// <param name="smxVariant">The SMX variant.</param>
   /// <returns>
   ///   <c>true</c> if specified SMX variant is a dual connection SMX; otherwise, <c>false</c>.
   /// </returns>
   public static bool IsDualConnectionSmx(this CableOverviewSmxVariant smxVariant)
   {
      // Only the combined temperature and encoder variant counts as dual connection; it is single
      // slot here but not dual slot, so the three checks are not plain opposites.
      if (smxVariant == CableOverviewSmxVariant.Sme12xTemperatureAndEncoder)
      {
         return true;
      }

      return false;
   }
}
