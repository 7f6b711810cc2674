/*
 * Chooses the info text IDs shown on the communication page. Execute has three outcomes. With a
 * reader and a visible, valued communication module, it shows module-specific texts plus context
 * texts for the module selection. With a reader and a non-module connection type, it shows the
 * texts for that connection without a module; otherwise it hides the option. For IO-Link
 * communication, the module text is built from the maximum number of IO-Link devices per module
 * and the reader's IO-Link version group.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal abstract class CommunicationPageInfoTextsBase : IdentTriggeredActionBase
    {
        protected CommunicationPageInfoTextsBase(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer)
        {
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var communicationInfoTextsOption = CommonStructureHelper.GetCommunicationInfoTextsOption(model);

            var readerMlfb = GetReaderMlfb(model);

            var communicationModuleMlfbOption = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);

            var nonModuleConnectionType = CommonStructureHelper.GetSelectedNonModuleConnectionType(model);

            // The module branch wins when both a module and a non-module connection type are
            // present.
            if (readerMlfb != null && communicationModuleMlfbOption.Visible && communicationModuleMlfbOption.HasValue)
            {
                communicationInfoTextsOption.Visible = true;

                var textIds = DetermineTextIds(model,readerMlfb, communicationModuleMlfbOption);

                // These context text IDs are appended after the module texts in the same option.
                var noModulesCaseTextIds = GetTextIdsFromContext(model, "CommunicationModuleSelection");

                SetAvailableValuesAndSelectValue(communicationInfoTextsOption, textIds.Concat(noModulesCaseTextIds));
            }
            else if (readerMlfb != null && nonModuleConnectionType != null)
            {
                communicationInfoTextsOption.Visible = true;

                var textIds = ServiceWrapper.GetInfoTextsWithoutCommunicationModule(readerMlfb, nonModuleConnectionType);

                SetAvailableValuesAndSelectValue(communicationInfoTextsOption, textIds);
            }
            else
            {
                communicationInfoTextsOption.Visible = false;
            }
        }

        protected abstract string GetReaderMlfb(IGraph model);

        private IEnumerable<string> DetermineTextIds(IGraph model, string readerMlfb, UserSelectionConfiguratorOptionalString communicationModuleMlfbOption)
        {
            // An IO-Link selection yields a single generated ID; any other communication type asks
            // the service for the texts of the reader and module pair.
            return CommunicationTypeHelper.IsIoLinkCommunicationTypeSelected(model)
                ? GetIoLinkInfoTextsForMaxReaders(readerMlfb, communicationModuleMlfbOption.Value) :
                ServiceWrapper.GetInfoTextsWithCommunicationModule(readerMlfb, communicationModuleMlfbOption.Value);
        }

        private IEnumerable<string> GetIoLinkInfoTextsForMaxReaders(string readerMlfb, string communicationModuleMlfb)
        {
            int maxIoLinkDevicesCount = IdentCommunicationHelper.GetMaxIoLinkDevicesCount(ServiceWrapper.ProductService, communicationModuleMlfb, readerMlfb);

            // Only the 7 to 8 arm uses this result, but it is looked up for every count.
            var readerIsV11 = ServiceWrapper.ProductService.IsMemberOfArticleGroup(readerMlfb, "IoLinkReaderV1.1");

            // Example: a count of 3 gives RfidConfigurator.Max3ReadersPerModule. A count of 8 with
            // a reader in IoLinkReaderV1.1 gives RfidConfigurator.Max8Readers1-1PerModule, and the
            // 1-0 form otherwise. Counts of 5, 6, zero or above 8 yield string.Empty as the one
            // element.
            yield return maxIoLinkDevicesCount switch
            {
                (>= 1) and (<= 4) => $"RfidConfigurator.Max{maxIoLinkDevicesCount}ReadersPerModule",
                (>= 7) and (<= 8) => readerIsV11 ? $"RfidConfigurator.Max{maxIoLinkDevicesCount}Readers1-1PerModule" : $"RfidConfigurator.Max{maxIoLinkDevicesCount}Readers1-0PerModule",
                _ => string.Empty,
            };
        }
    }
}
