/*
 * A factory that returns a new pre-selection controller, wrapping the given settings provider, on
 * each call.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Power
{
   public class
      PowerConnectionSelectionPreSelectionControllerFactory : IPowerConnectionSelectionPreSelectionControllerFactory
   {
      public IPowerConnectionSelectionPreSelectionController Create(
         IPowerConnectionSettingsProvider powerConnectionSettingsProvider)
      {
         return (new PowerConnectionSelectionPreSelectionController(powerConnectionSettingsProvider));
      }
   }
}
