/*
 * Groups three lists of cable articles (pre-selection, cable and additional) into one object,
 * storing each list as given without copying or null checks.
 */
using System.Collections.Generic;
using Shared.Cable.Infrastructure.Adapter.Interfaces;

namespace Desktop.Cable.UI.Common.ConnectionSelection.Common;

public class ConnectionArticles
{
   public List<CableArticleInformation> PreSelectionArticles { get; }
   public List<CableArticleInformation> CableArticles { get; }
   public List<CableArticleInformation> AdditionalArticles { get; }

   /// <summary>
   /// The three parameters share one type, so swapped arguments still compile; their order matches
   /// the property order.
   /// </summary>
   public ConnectionArticles(List<CableArticleInformation> preSelectionArticles,
      List<CableArticleInformation> cableArticles,
      List<CableArticleInformation> additionalArticles)
   {
      PreSelectionArticles = preSelectionArticles;
      CableArticles = cableArticles;
      AdditionalArticles = additionalArticles;
   }
}
