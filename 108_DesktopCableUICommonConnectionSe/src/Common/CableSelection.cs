/*
 * Holds one chosen cable configuration: the segmentation type, whether mounting components are
 * added, the power connector type, the chosen cable articles, and a minimum length for each cable
 * position. All values are set once in the constructor except CableArticles, which has a public
 * setter so the article list can be replaced later. The constructor does no null checks, so any
 * reference argument may be stored as null.
 */
using System.Collections.Generic;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.Cable.UI.Common.ConnectionSelection.Common
{
   public class CableSelection
   {
      public CableSelection(
         CableSegmentationType cableSegmentationType,
         bool addMountingComponents,
         S120MoMoPowerConnectorType powerConnectorType,
         List<CableArticleInformation> cableArticles,
         NumericInputValue basicCableMinimumLength,
         NumericInputValue extensionCableOneMinimumLength,
         NumericInputValue extensionCableTwoMinimumLength,
         NumericInputValue extensionCableThreeMinimumLength,
         NumericInputValue adapterCableMinimumLength)
      {
         CableSegmentationType = cableSegmentationType;
         AddMountingComponents = addMountingComponents;
         PowerConnectorType = powerConnectorType;
         CableArticles = cableArticles;
         BasicCableMinimumLength = basicCableMinimumLength;
         ExtensionCableOneMinimumLength = extensionCableOneMinimumLength;
         ExtensionCableTwoMinimumLength = extensionCableTwoMinimumLength;
         ExtensionCableThreeMinimumLength = extensionCableThreeMinimumLength;
         AdapterCableMinimumLength = adapterCableMinimumLength;
      }

      public CableSegmentationType CableSegmentationType { get; }

      public bool AddMountingComponents { get; }

      public S120MoMoPowerConnectorType PowerConnectorType { get; }

      /// <summary>
      /// The only settable property in the class; the list is stored by reference, so changes made
      /// through the caller's list also show up here.
      /// </summary>
      public List<CableArticleInformation> CableArticles { get; set; }

      /// <summary>
      /// The five minimum lengths follow the cable positions in order: basic, first, second and
      /// third extension, then adapter.
      /// </summary>
      public NumericInputValue BasicCableMinimumLength { get; }

      public NumericInputValue ExtensionCableOneMinimumLength { get; }

      public NumericInputValue ExtensionCableTwoMinimumLength { get; }

      public NumericInputValue ExtensionCableThreeMinimumLength { get; }

      public NumericInputValue AdapterCableMinimumLength { get; }
   }
}
