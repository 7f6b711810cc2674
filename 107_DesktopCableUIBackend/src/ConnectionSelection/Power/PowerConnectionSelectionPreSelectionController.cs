/*
 * Exposes the power pre-selection, which is the ambient temperature, and writes each temperature
 * change into the settings provider. It then calls HandleUserInput so the provider can report the
 * change. The list of temperatures offered is fixed, and UpdateContent does nothing.
 */
using System.Collections.Generic;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Power
{
   public class PowerConnectionSelectionPreSelectionController : IPowerConnectionSelectionPreSelectionController
   {
      public IPowerConnectionSettingsProvider PowerConnectionSettingsProvider { get; }

      public PowerConnectionSelectionPreSelectionController(IPowerConnectionSettingsProvider powerConnectionSettingsProvider)
      {
         PowerConnectionSettingsProvider = powerConnectionSettingsProvider;
      }

      public PowerPreSelection GetPowerPreSelection()
      {
         return PowerConnectionSettingsProvider.GetPowerPreSelection();
      }

      public void SetAmbientTemperature(int ambientTemperature)
      {
         PowerConnectionSettingsProvider.SetAmbientTemperature(ambientTemperature);
         // Runs after the value is stored, so any refresh it starts reads the new temperature.
         PowerConnectionSettingsProvider.HandleUserInput();
      }

      public IEnumerable<int> GetAmbientTemperatureValueList()
      {
         return new List<int> { 30, 35, 40, 45, 50, 55, 60 };
      }

      public void UpdateContent()
      {
      }
   }
}
