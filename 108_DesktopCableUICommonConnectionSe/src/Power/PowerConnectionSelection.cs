/*
 * Combines the power pre-selection, the cable selection and the additional articles of one power
 * connection.
 */
using System.Collections.Generic;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Desktop.Cable.UI.Common.ConnectionSelection.Power
{
   public class PowerConnectionSelection
   {
      public PowerConnectionSelection(PowerPreSelection powerPreSelection,
         CableSelection cableSelection,
         List<CableArticleInformation> additionalArticles)
      {
         // All three arguments are checked with Precondition.IsNotNull before any assignment, so
         // an instance never holds null for them.
         Precondition.IsNotNull(powerPreSelection, nameof(powerPreSelection));
         Precondition.IsNotNull(cableSelection, nameof(cableSelection));
         Precondition.IsNotNull(additionalArticles, nameof(additionalArticles));

         PowerPreSelection = powerPreSelection;
         CableSelection = cableSelection;
         AdditionalArticles = additionalArticles;
      }

      public PowerPreSelection PowerPreSelection { get; }

      public CableSelection CableSelection { get; }

      public List<CableArticleInformation> AdditionalArticles { get; }
   }
}
