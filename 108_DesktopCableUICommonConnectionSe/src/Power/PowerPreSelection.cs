/*
 * Holds the ambient temperature chosen for a power cable as a plain integer, without a range
 * check.
 */
namespace Desktop.Cable.UI.Common.ConnectionSelection.Power
{
   public class PowerPreSelection
   {
      public PowerPreSelection(int powerCableAmbientTemperature)
      {
         PowerCableAmbientTemperature = powerCableAmbientTemperature;
      }

      public int PowerCableAmbientTemperature { get; }
   }
}
