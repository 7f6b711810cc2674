/*
 * Bundles the inputs for choosing a signal cable: whether cable extensions are available at all,
 * whether there is a cabinet wall, and candidate SignalCable lists for the basic cable, up to
 * three extensions and the adapter.
 */
using System.Collections.Generic;

namespace Desktop.Cable.UI.Common.ConnectionSelection.Signal
{
   public class SignalCableSelectionEnvironment
   {
      public SignalCableSelectionEnvironment(
         bool cableExtensionsAvailable,
         bool hasCabinetWall,
         List<SignalCable> availableBasicCables,
         List<SignalCable> availableFirstExtensionCables,
         List<SignalCable> availableSecondExtensionCables,
         List<SignalCable> availableThirdExtensionCables,
         List<SignalCable> availableAdapterCables)
      {
         CableExtensionsAvailable = cableExtensionsAvailable;
         HasCabinetWall = hasCabinetWall;
         AvailableBasicCables = availableBasicCables;
         AvailableFirstExtensionCables = availableFirstExtensionCables;
         AvailableSecondExtensionCables = availableSecondExtensionCables;
         AvailableThirdExtensionCables = availableThirdExtensionCables;
         AvailableAdapterCables = availableAdapterCables;
      }

      /// <summary>
      /// Kept separately from the extension lists; this class does not tie the flag to whether
      /// those lists are empty.
      /// </summary>
      public bool CableExtensionsAvailable { get; }

      public bool HasCabinetWall { get; }

      public List<SignalCable> AvailableBasicCables { get; }

      public List<SignalCable> AvailableFirstExtensionCables { get; }

      public List<SignalCable> AvailableSecondExtensionCables { get; }

      public List<SignalCable> AvailableThirdExtensionCables { get; }

      public List<SignalCable> AvailableAdapterCables { get; }
   }
}
