/*
 * Fills the connection-cable group of the configurator model with the cables, plugs and
 * accessories that fit the selected reader and communication module, and is rerun whenever one of
 * its trigger options changes. Execute picks the reader MLFB and a visible communication module
 * MLFB, and then takes either the preassembled path (cable lists and accessories) or the
 * unassembled path (plugs, loose cables and accessories) from the UsePreassembledCable option.
 * Candidate articles come from three sources: the context-specific mapping for the model, the
 * service's reader/module lookups, and fixed foreign-article entries. Subclasses supply the reader
 * MLFB, the device type and the information text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    // ReSharper disable once InconsistentNaming
    internal abstract class ConnectionCablesBase : UpdateCableGroupBase
    {
        protected ConnectionCablesBase(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        /// <summary>
        /// Option names whose change reruns Execute; they cover every input Execute reads, so the
        /// cable lists follow any change of connection, module, cable choice or communication
        /// device.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ConnectionType";
                yield return "CommunicationModuleMlfb";
                yield return "ConnectionCableGroup";
                yield return "UsePreassembledCable";
                yield return "IdentCommunicationDevice";
            }
        }

        /// <summary>
        /// Device type passed to the article-group lookup for reader-side assembled cables in
        /// GetUnassembledCables.
        /// </summary>
        protected abstract string DeviceType { get; }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // The group is fetched before the guards, but nothing is written to it until both
            // guards pass, so an early return leaves every list in the group as it was.
            UserSelectionConfiguratorComposition cableGroup = CommonStructureHelper.GetConnectionCableGroup(model);
            var readerMlfb = GetReaderMlfb(model);
            if (readerMlfb == null)
            {
                return;
            }

            // Item1 is the module MLFB and Item2 its visibility; a hidden module or an empty MLFB
            // stops the update, the same as a missing reader.
            var communicationModuleMlfb = GetCommunicationModuleAndVisiblity(model);
            if (!communicationModuleMlfb.Item2 || string.IsNullOrEmpty(communicationModuleMlfb.Item1))
            {
                return;
            }

            UserSelectionConfiguratorOptionalBool usePreassembledCableOption = CommonStructureHelper.GetUsePreassembledCableOption(model, cableGroup);
            // Runs before the branch, so when UsePreassembledCable has no value only this call and
            // UpdateNoCablesInformation touch the group.
            HideAllListsOfCableGroup(model, cableGroup);
            if (usePreassembledCableOption.HasValue)
            {
                if (usePreassembledCableOption.Value)
                {
                    ShowPreassembledCables(model, cableGroup, readerMlfb, communicationModuleMlfb.Item1);
                }
                else
                {
                    ShowUnassembledCables(model, cableGroup, readerMlfb, communicationModuleMlfb.Item1);
                }
                // The information text is set only once the user has answered the preassembled
                // question, and it is chosen by that answer.
                UpdateInformationOption(model, cableGroup, readerMlfb, communicationModuleMlfb.Item1, usePreassembledCableOption.Value);
            }

            UpdateNoCablesInformation(model, cableGroup);
        }

        /// <summary>
        /// Returns the text id for the information option; null or empty hides that option (see
        /// UpdateInformationOption).
        /// </summary>
        protected abstract string GetInformationTextId(string readerMlfb, string communicatonMlfb, bool preassembled);

        protected abstract string GetReaderMlfb(IGraph model);

        /// <summary>
        /// Lazy sequence of zero, one or two foreign plugs, from two independent checks. For
        /// example, a reader in ReaderMv420 with a module in Plug9PinSubminDm yields both plugs,
        /// unless the reader is also in ReaderRf210M, which drops the 9-pin plug.
        /// </summary>
        private IEnumerable<ForeignArticleData> GetForeignPlugs(string readerMlfb, string communicationMlfb)
        {
            if (ServiceWrapper.IsMemberOfArticleGroup(readerMlfb, "ReaderMv420"))
            {
                yield return CommonConstants.ForeignArticleDatas.Plug12PinM16Female;
            }

            if (ServiceWrapper.IsMemberOfArticleGroup(communicationMlfb, "Plug9PinSubminDm") && !ServiceWrapper.IsMemberOfArticleGroup(readerMlfb, "ReaderRf210M"))
            {
                yield return CommonConstants.ForeignArticleDatas.Plug9PinSubminDm;
            }
        }

        private IEnumerable<ForeignArticleData> GetForeignUnassembledCables(IGraph model)
        {
            // Reads only the connection's communication option, without the module-option fallback
            // that GetCommunicationOption adds.
            Tuple<string, bool> communicationOption = GetCommunicationOptionFromConnection();
            if (IsSiemensIoLinkMaster(model, communicationOption))
            {
                yield return CommonConstants.ForeignArticleDatas.UnassembledCableIoLinkMaster;
            }
        }

        protected override string GetInformationTextId(IGraph model)
        {
            string readerMlfb = GetReaderMlfb(model);
            // Readers in the MobileCodeReader group always get the assembled-cables hint; every
            // other reader falls back to the base text.
            if (ServiceWrapper.IsMemberOfArticleGroup(readerMlfb, "MobileCodeReader"))
            {
                return "RfidConfigurator.CableGroup.UseAssembledCables";
            }

            return base.GetInformationTextId(model);
        }

        protected virtual IEnumerable<string> GetPlugs(IGraph model, string readerMlfb, string communicationMlfb)
        {
            // Precedence: a non-empty context-specific mapping wins outright, an IP20 IO-Link
            // master then gets no plugs, and only after that is the service lookup for the
            // reader/module pair used.
            var modelDependentPlugs = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "ConnectionCable.Unassembled.Plug").ToList();
            if (modelDependentPlugs.Any())
            {
                return modelDependentPlugs;
            }
            if (IsIp20IoLinkMaster(model))
            {
                return Enumerable.Empty<string>();
            }
            return ServiceWrapper.GetConnectionCablePlugs(readerMlfb, communicationMlfb);
        }

        /// <summary>
        /// Unlike GetPlugs, the mapping result does not short-circuit; mapping cables, reader-side
        /// assembled cables of DeviceType (IO-Link master only) and the service's unassembled
        /// cables are all yielded in that order, and an article found in more than one source is
        /// yielded once per source.
        /// </summary>
        protected virtual IEnumerable<string> GetUnassembledCables(IGraph model, string readerMlfb, string communicationMlfb)
        {
            var modelDependentUnassembledCables = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "ConnectionCable.Unassembled.Cable").ToList();
            if (modelDependentUnassembledCables.Any())
            {
                foreach (var modelDependentUnassembledCable in modelDependentUnassembledCables)
                {
                    yield return modelDependentUnassembledCable;
                }
            }

            Tuple<string, bool> communicationOption = GetCommunicationOptionFromConnection();
            if (IsSiemensIoLinkMaster(model, communicationOption))
            {
                foreach (var assembledCable in ServiceWrapper.GetArticleGroupMembers(DeviceType, "ReaderSideAssembledCable"))
                {
                    yield return assembledCable;
                }
            }

            foreach (var cable in ServiceWrapper.GetUnassembledConnectionCables(readerMlfb, communicationMlfb))
            {
                yield return cable;
            }
        }

        /// <summary>
        /// True only when a visible, non-empty communication MLFB is in the IoLinkMaster group and
        /// its SafetyClass property is exactly "IP20".
        /// </summary>
        private bool IsIp20IoLinkMaster(IGraph model)
        {
            Tuple<string, bool> communicationOption = GetCommunicationOption(model);

            if (!IsSiemensIoLinkMaster(model, communicationOption))
            {
                return false;
            }

            // Needed because IsSiemensIoLinkMaster can also return true through the
            // connection-type option when no MLFB is known, and then there is no article to read
            // SafetyClass from.
            if (string.IsNullOrEmpty(communicationOption.Item1) || !communicationOption.Item2)
            {
                return false;
            }

            return "IP20".Equals(ServiceWrapper.GetStringPropertyValue(communicationOption.Item1, "SafetyClass"));
        }

        /// <summary>
        /// Prefers the connection's option when it has a non-empty, visible MLFB; otherwise it
        /// builds the same tuple from the module MLFB option, using an empty string when that
        /// option has no value and taking its visibility.
        /// </summary>
        private Tuple<string, bool> GetCommunicationOption(IGraph model)
        {
            Tuple<string, bool> communicationOption = GetCommunicationOptionFromConnection();
            if (!string.IsNullOrEmpty(communicationOption.Item1) && communicationOption.Item2)
            {
                return communicationOption;
            }

            UserSelectionConfiguratorOptionalString communicationOptionalString = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);
            return Tuple.Create(communicationOptionalString.HasValue ? communicationOptionalString.Value : string.Empty, communicationOptionalString.Visible);
        }

        /// <summary>
        /// A known, visible MLFB decides through its IoLinkMaster group membership; without one,
        /// the visible connection-type selection decides.
        /// </summary>
        private bool IsSiemensIoLinkMaster(IGraph model, Tuple<string, bool> communicationOption)
        {
            if (!string.IsNullOrEmpty(communicationOption.Item1) && communicationOption.Item2)
            {
                return ServiceWrapper.ProductService.IsMemberOfArticleGroup(communicationOption.Item1, "IoLinkMaster");
            }

            UserSelectionConfiguratorOptionalString connectionTypeOption = CommonStructureHelper.GetConnectionTypeOption(model);
            return connectionTypeOption.Visible && connectionTypeOption.ValueIsEqualTo("RfidConfigurator.CommunicationPage.ConnectionType.SiemensIoLinkMaster");
        }

        private void ShowPreassembledCables(IGraph model, UserSelectionConfiguratorComposition cableGroup, string readerMlfb, string communicationMlfb)
        {
            UpdatePreassembledCables(model, cableGroup, readerMlfb, communicationMlfb);
            UpdateAccessories(model, cableGroup, readerMlfb, communicationMlfb);
        }

        private void ShowUnassembledCables(IGraph model, UserSelectionConfiguratorComposition cableGroup, string readerMlfb, string communicationMlfb)
        {
            UpdatePlugs(model, cableGroup, readerMlfb, communicationMlfb);
            UpdateUnassembledCables(model, cableGroup, readerMlfb, communicationMlfb);
            UpdateAccessories(model, cableGroup, readerMlfb, communicationMlfb);
        }

        /// <summary>
        /// Shared by both the preassembled and the unassembled paths, so accessories come from the
        /// reader/module pair whatever the cable kind.
        /// </summary>
        private void UpdateAccessories(IGraph model, UserSelectionConfiguratorComposition cableGroup, string readerMlfb, string communicationMlfb)
        {
            UserSelectionConfiguratorList cableAccessoryList = CommonStructureHelper.GetOrderedCableAccessoryList(model, cableGroup);
            IEnumerable<string> cableAccessories = ServiceWrapper.GetConnectionCableAccessories(readerMlfb, communicationMlfb);
            UpdateOrderedArticleList(model, cableAccessoryList, cableAccessories);
        }

        private void UpdateInformationOption(IGraph model, UserSelectionConfiguratorComposition cableGroup, string readerMlfb, string communicatonMlfb, bool preassembled)
        {
            UserSelectionConfiguratorOptionalString informationOption = CommonStructureHelper.GetCableInformationOption(model, cableGroup);
            var informationTextId = GetInformationTextId(readerMlfb, communicatonMlfb, preassembled);
            // An empty or null id hides the option, but the value is still written, so a stale
            // text is replaced.
            informationOption.Visible = !string.IsNullOrEmpty(informationTextId);
            informationOption.Value = informationTextId;
        }

        private void UpdatePlugs(IGraph model, UserSelectionConfiguratorComposition cableGroup, string readerMlfb, string communicationMlfb)
        {
            UserSelectionConfiguratorList plugList = CommonStructureHelper.GetOrderedPlugsList(model, cableGroup);
            IEnumerable<string> plugs = GetPlugs(model, readerMlfb, communicationMlfb);
            UpdateOrderedArticleList(model, plugList, plugs);

            // Foreign plugs fill their own list next to the ordered plug list, and both are
            // refreshed on every unassembled update.
            UserSelectionConfiguratorList foreignPlugList = CommonStructureHelper.GetForeignPlugList(model, cableGroup);
            IEnumerable<ForeignArticleData> foreignPlugs = GetForeignPlugs(readerMlfb, communicationMlfb);

            UpdateForeignArticleList(model, foreignPlugList, foreignPlugs);
        }

        private void UpdatePreassembledCables(IGraph model, UserSelectionConfiguratorComposition cableGroup, string readerMlfb, string communicationMlfb)
        {
            // Materialised once, because the list is filtered three times below.
            List<string> preassembledCables = GetPreassembledCables(model, readerMlfb, communicationMlfb).ToList();
            var extensionCables = preassembledCables.Where(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, "ExtensionCable")).ToList();
            var adaptingCables = preassembledCables.Where(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, "AdaptingCable")).ToList();
            // Except compares as a set, so duplicates in the remaining list are collapsed, while
            // the extension and adapting lists keep theirs.
            var otherPreassembledCables = preassembledCables.Except(extensionCables).Except(adaptingCables).ToList();

            UserSelectionConfiguratorOptionalString cableOption = CommonStructureHelper.GetPreassembledCablesOption(model, cableGroup);
            // The split into three lists is used only when extension cables exist alongside other
            // or adapting cables. For example, [ext, other] fills three lists, [ext] alone goes
            // wholly into the main option, and [adapting, other] with no extension cable also goes
            // wholly into the main option, with the adapting list hidden.
            if (extensionCables.Any() && (otherPreassembledCables.Any() || adaptingCables.Any()))
            {
                UpdateArticleList(cableOption, otherPreassembledCables);
                UpdateArticleList(CommonStructureHelper.GetExtensionCablesOption(model, cableGroup), extensionCables);
                UpdateArticleList(CommonStructureHelper.GetAdaptingCablesOption(model, cableGroup), adaptingCables);
            }
            else
            {
                UpdateArticleList(cableOption, preassembledCables);

                UserSelectionConfiguratorBusinessObject extensionCablesOption = CommonStructureHelper.GetExtensionCablesOption(model, cableGroup);
                extensionCablesOption.Visible = false;
                UserSelectionConfiguratorBusinessObject adaptingCablesOption = CommonStructureHelper.GetAdaptingCablesOption(model, cableGroup);
                adaptingCablesOption.Visible = false;
            }
        }

        /// <summary>
        /// Service results come first and mapped MLFBs are appended after them; the sequence is
        /// lazy until UpdatePreassembledCables calls ToList.
        /// </summary>
        private IEnumerable<string> GetPreassembledCables(IGraph model, string readerMlfb, string communicationMlfb)
        {
            IEnumerable<string> mlfbsInModel = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "ConnectionCable.Preassembled.Cable");
            return ServiceWrapper.GetPreassembledConnectionCables(readerMlfb, communicationMlfb).Concat(mlfbsInModel);
        }

        private void UpdateUnassembledCables(IGraph model, UserSelectionConfiguratorComposition cableGroup, string readerMlfb, string communicationMlfb)
        {
            UserSelectionConfiguratorOptionalString cableOption = CommonStructureHelper.GetUnassembledCablesOption(model, cableGroup);
            IEnumerable<string> unassembledCables = GetUnassembledCables(model, readerMlfb, communicationMlfb);
            UpdateArticleList(cableOption, unassembledCables);

            // Foreign unassembled cables (the IO-Link master entry) are kept apart from the
            // MLFB-based cable option.
            UserSelectionConfiguratorList foreignCableList = CommonStructureHelper.GetForeignUnassembledCableList(model, cableGroup);
            IEnumerable<ForeignArticleData> foreignCables = GetForeignUnassembledCables(model);

            UpdateForeignArticleList(model, foreignCableList, foreignCables);
        }
    }
}
