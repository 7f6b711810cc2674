/*
 * Combines the signal pre-selection, the cable selection and the additional articles of one signal
 * connection.
 */
using System.Collections.Generic;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Desktop.Cable.UI.Common.ConnectionSelection.Signal
{
   public class SignalConnectionSelection
   {
      public SignalConnectionSelection(SignalPreSelection signalPreSelection,
         CableSelection cableSelection,
         List<CableArticleInformation> additionalArticles)
      {
         // Only the pre-selection and the cable selection are checked; additionalArticles may be
         // null and is stored as given.
         Precondition.IsNotNull(signalPreSelection, nameof(signalPreSelection));
         Precondition.IsNotNull(cableSelection, nameof(cableSelection));
         SignalPreSelection = signalPreSelection;
         AdditionalArticles = additionalArticles;
         CableSelection = cableSelection;
      }

      public SignalPreSelection SignalPreSelection { get; }

      public CableSelection CableSelection { get; }

      public List<CableArticleInformation> AdditionalArticles { get; }
   }
}
