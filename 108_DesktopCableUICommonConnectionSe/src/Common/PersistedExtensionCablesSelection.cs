/*
 * Holds the stored choice for up to three extension cables, giving each one's minimum length and
 * article, plus whether mounting components are added. Each IsTrailChainCable property reads the
 * IsTrailable flag of its article and falls back to false when that article is null, so an unused
 * extension slot reports not trailable.
 */
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.Cable.UI.Common.ConnectionSelection.Common
{
   public class PersistedExtensionCablesSelection
   {
      /// <summary>
      /// Arguments come as a length and article pair for each extension, first to third; none of
      /// them is validated.
      /// </summary>
      public PersistedExtensionCablesSelection(bool addMountingComponents,
         NumericInputValue firstExtensionCableMinLength,
         CableArticleInformation firstExtensionCableArticle,
         NumericInputValue secondExtensionCableMinLength,
         CableArticleInformation secondExtensionCableArticle,
         NumericInputValue thirdExtensionCableMinLength,
         CableArticleInformation thirdExtensionCableArticle)
      {
         AddMountingComponents = addMountingComponents;
         FirstExtensionCableMinLength = firstExtensionCableMinLength;
         FirstExtensionCableArticle = firstExtensionCableArticle;
         SecondExtensionCableMinLength = secondExtensionCableMinLength;
         SecondExtensionCableArticle = secondExtensionCableArticle;
         ThirdExtensionCableMinLength = thirdExtensionCableMinLength;
         ThirdExtensionCableArticle = thirdExtensionCableArticle;
      }

      public bool AddMountingComponents { get; }

      public NumericInputValue FirstExtensionCableMinLength { get; }

      public CableArticleInformation FirstExtensionCableArticle { get; }
      /// <summary>
      /// Example: if FirstExtensionCableArticle is null, the ?. gives null and the ?? turns it into
      /// false.
      /// </summary>
      public bool FirstExtensionCableIsTrailChainCable => FirstExtensionCableArticle?.IsTrailable ?? false;

      public NumericInputValue SecondExtensionCableMinLength { get; }

      public CableArticleInformation SecondExtensionCableArticle { get; }
      public bool SecondExtensionCableIsTrailChainCable => SecondExtensionCableArticle?.IsTrailable ?? false;

      public NumericInputValue ThirdExtensionCableMinLength { get; }

      public CableArticleInformation ThirdExtensionCableArticle { get; }
      public bool ThirdExtensionCableIsTrailChainCable => ThirdExtensionCableArticle?.IsTrailable ?? false;
   }
}
