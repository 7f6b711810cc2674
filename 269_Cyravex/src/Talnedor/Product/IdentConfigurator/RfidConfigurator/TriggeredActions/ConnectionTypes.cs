/*
 * Supplies the RFID-specific answers that ConnectionTypesBase asks for when the selected reader
 * article number changes. These answers are which reader is chosen and whether it offers
 * communication modules, an IO-Link connection or other non-module connections. Each answer draws
 * on the ServiceWrapper rules for that reader. The module and non-module checks also add entries
 * found in the model's context.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class ConnectionTypes : ConnectionTypesBase
    {
        public ConnectionTypes(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ReaderMlfb";
            }
        }

        /// <summary>
        /// Returns null unless the reader option is both visible and filled, so a hidden option
        /// that still holds a value is treated as no reader.
        /// </summary>
        protected override string GetReaderMlfb(IGraph model)
        {
            var readerMlfb = RfidStructureHelper.GetReaderMlfbOption(model);
            if (!readerMlfb.Visible || !readerMlfb.HasValue)
            {
                return null;
            }

            return readerMlfb.Value;
        }

        protected override bool HasCommunicationModules(IGraph model, string readerMlfb)
        {
            var communicationModulesFromRules = ServiceWrapper.GetCommunicationModuleMlfbs(readerMlfb);
            var communicationModulesFromContext = GetMlfbsFromContext(model, "CommunicationModule");
            // Concat followed by Any is true when either the rules or the context yield at least
            // one module. It is false only when both are empty.
            return communicationModulesFromRules.Concat(communicationModulesFromContext).Any();
        }

        protected override bool HasIoLink(IGraph model, string readerMlfb)
        {
            return ServiceWrapper.GetNonModuleConnectionTypes(readerMlfb)
                                 .Contains("RfidConfigurator.CommunicationPage.NonModuleConnection.ForeignIoLinkMaster");
        }

        protected override bool HasNonModuleConnections(IGraph model, string readerMlfb)
        {
            var nonModuleConnectionsFromRules = ServiceWrapper.GetNonModuleConnectionTypes(readerMlfb);
            var nonModuleConnectionsFromContext = GetValuesFromContext(model, "NonModuleConnection");
            return nonModuleConnectionsFromRules.Concat(nonModuleConnectionsFromContext).Any();
        }
    }
}
