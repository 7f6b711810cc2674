using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.Cable.UI.Common.ConnectionSelection.Common
{
   /// <summary>
   /// Saved state of a connection selection, used to restore the basic cable, its extensions and
   /// the encoder-module details.
   /// </summary>
   public class PersistedCableSelection
   {
      public PersistedCableSelection(bool hasCabinetWall,
         CableSegmentationType cableSegmentationType,
         bool isConnectionPersisted,
         NumericInputValue basicCableMinLength,
         CableArticleInformation basicCableArticle,
         PersistedExtensionCablesSelection persistedExtensionCablesSelection,
         bool hasSmxDqPart,
         string smxText,
         bool hasSme,
         CableOverviewSmxVariant cableOverviewSmxVariant = CableOverviewSmxVariant.Simple,
         SignalConnectionType signalConnectionType = SignalConnectionType.UNKNOWN)
      {
         HasCabinetWall = hasCabinetWall;
         CableSegmentationType = cableSegmentationType;
         IsConnectionPersisted = isConnectionPersisted;
         BasicCableMinLength = basicCableMinLength;
         BasicCableArticle = basicCableArticle;
         PersistedExtensionCablesSelection = persistedExtensionCablesSelection;
         HasSmxDqPart = hasSmxDqPart;
         SmxText = smxText;
         HasSme = hasSme;
         CableOverviewSmxVariant = cableOverviewSmxVariant;
         SignalConnectionType = signalConnectionType;
      }

      public bool HasCabinetWall { get; }

      public CableSegmentationType CableSegmentationType { get; }

      public bool IsConnectionPersisted { get; }

      public NumericInputValue BasicCableMinLength { get; }

      public CableArticleInformation BasicCableArticle { get; }
      /// <summary>
      /// A missing basic article reads as not trail-chain rather than throwing.
      /// </summary>
      public bool BasicCableIsTrailChainCable => BasicCableArticle?.IsTrailable ?? false;

      public PersistedExtensionCablesSelection PersistedExtensionCablesSelection { get; }

      public bool HasSmxDqPart { get; }

      /// <summary>
      /// Display text for the encoder module as handed in; nothing here checks it against the
      /// variant.
      /// </summary>
      public string SmxText { get; }

      public bool HasSme { get; }

      /// <summary>
      /// Gets the SmxChannel. <see cref="CableOverviewSmxVariant"/>.
      /// It is necessary as there could be more than smx channel for drives with two connections (single master in MoMo).
      /// and smx in the 12 slot of an S120 combi.
      /// </summary>
      public CableOverviewSmxVariant CableOverviewSmxVariant { get; }

      /// <summary>
      /// Gets the type of the signal connection.
      /// </summary>
      public SignalConnectionType SignalConnectionType { get; }
   }
}
