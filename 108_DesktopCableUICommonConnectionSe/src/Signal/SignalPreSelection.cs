/*
 * Captures the signal-side choices made before a cable is picked: encoder type, signal connection
 * type, SMX slot, connector type, safety encoder use and pre-selected articles.
 */
using System.Collections.Generic;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Cable.UI.Common.ConnectionSelection.Signal
{
   public class SignalPreSelection
   {
      public SignalPreSelection(EncoderType encoderType,
         SignalConnectionType signalConnectionType,
         bool useSecondSmxSlot,
         ConnectorType connectorType,
         bool useAsSingleSafetyEncoder,
         bool useAsDualSafetyEncoder,
         List<CableArticleInformation> preSelectionArticles)
      {
         EncoderType = encoderType;
         SignalConnectionType = signalConnectionType;
         // A plain bool, while GetSmxVariant takes a bool?; passed there, it never hits the null
         // case, so SIG_SMC40 maps to Smc40Slot1 or Smc40Slot2 and never to Simple.
         UseSecondSmxSlot = useSecondSmxSlot;
         ConnectorType = connectorType;
         // The parameter names differ from the properties: useAsSingleSafetyEncoder feeds
         // UsableAsSingleSafetyEncoder and useAsDualSafetyEncoder feeds
         // UsableForDualEncoderSafety.
         UsableAsSingleSafetyEncoder = useAsSingleSafetyEncoder;
         UsableForDualEncoderSafety = useAsDualSafetyEncoder;
         PreSelectionArticles = preSelectionArticles;
      }

      public EncoderType EncoderType { get; }

      public SignalConnectionType SignalConnectionType { get; }

      public bool UseSecondSmxSlot { get; }

      public ConnectorType ConnectorType { get; }

      public bool UsableAsSingleSafetyEncoder { get; }

      public bool UsableForDualEncoderSafety { get; }

      public List<CableArticleInformation> PreSelectionArticles { get; }
   }
}
