/*
 * Bundles the inputs for choosing a power cable: whether there is a cabinet wall, the segmentation
 * type, and candidate PowerCable lists for the basic cable, up to three extension cables and the
 * adapter cable. The lists are kept by reference and are not checked for null.
 */
using System.Collections.Generic;
using Shared.Cable.DomainModel;

namespace Desktop.Cable.UI.Common.ConnectionSelection.Power
{
   public class PowerCableSelectionEnvironment
   {
      /// <summary>
      /// Each list holds the candidates for one cable position, in the same position order as the
      /// minimum lengths in CableSelection.
      /// </summary>
      public PowerCableSelectionEnvironment(
         bool hasCabinetWall,
         CableSegmentationType cableSegmentationType,
         List<PowerCable> availableBasicCables,
         List<PowerCable> availableFirstExtensionCables,
         List<PowerCable> availableSecondExtensionCables,
         List<PowerCable> availableThirdExtensionCables,
         List<PowerCable> availableAdapterCables)
      {
         HasCabinetWall = hasCabinetWall;
         CableSegmentationType = cableSegmentationType;
         AvailableBasicCables = availableBasicCables;
         AvailableFirstExtensionCables = availableFirstExtensionCables;
         AvailableSecondExtensionCables = availableSecondExtensionCables;
         AvailableThirdExtensionCables = availableThirdExtensionCables;
         AvailableAdapterCables = availableAdapterCables;
      }

      public bool HasCabinetWall { get; }

      public CableSegmentationType CableSegmentationType { get; }

      public List<PowerCable> AvailableBasicCables { get; }

      public List<PowerCable> AvailableFirstExtensionCables { get; }

      public List<PowerCable> AvailableSecondExtensionCables { get; }

      public List<PowerCable> AvailableThirdExtensionCables { get; }

      public List<PowerCable> AvailableAdapterCables { get; }
   }
}
