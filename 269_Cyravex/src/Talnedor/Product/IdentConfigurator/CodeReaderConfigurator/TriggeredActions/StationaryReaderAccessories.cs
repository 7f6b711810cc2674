/*
 * Fills the accessory lists and options for the selected stationary code reader. Execute returns
 * when no reader is selected. Otherwise it loads the reader's accessories once, and each private
 * filter picks the items of one article group for one list or option. Lens covers are split into
 * extender items and plain covers. DiDo and power cables also depend on the communication choices
 * made elsewhere. At the end, the cable and general accessory lists are hidden.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
    internal class StationaryReaderAccessories : AccessoriesBase
    {
        public StationaryReaderAccessories(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device? currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        /// <summary>
        /// Keeps all base triggers and adds the camera and lens page, the reader MLFB and the
        /// communication device keys.
        /// </summary>
        public override IEnumerable<string?> Triggers
        {
            get
            {
                foreach (string? trigger in base.Triggers)
                {
                    yield return trigger;
                }

                yield return "CameraAndLensPage";
                yield return "CodeReaderMlfb";
                yield return "IdentCommunicationDevice";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject>? changedOptions)
        {
            string? selectedReaderMlfb = CodeReaderHelper.GetSelectedStationaryReader(model);

            // With no reader selected, nothing below runs. Lists and visibilities keep whatever
            // state the previous run left.
            if(selectedReaderMlfb is null)
            {
                return;
            }

            // The accessories are materialized once because each filter below enumerates the
            // sequence again and would otherwise call GetAllAccessories again.
            List<string?> accessories = GetAllAccessories(model, selectedReaderMlfb).ToList();

            UpdateArticleList(model, CodeReaderStructureHelper.GetMountingAccessoryList(model), GetMounting(accessories));
            UpdateArticleList(model, CodeReaderStructureHelper.GetWebInterfaceCableList(model), GetWebInterfaceCables(accessories));
            UpdateLensCoversOptions(model, GetLensCovers(accessories));
            UpdateArticleList(model, CodeReaderStructureHelper.GetLensAccessoryList(model), GetLensAccessories(accessories));
            UpdateArticleList(model, CodeReaderStructureHelper.GetPowerSupplyAccessoryList(model), GetPowerSupplyAccessories(model, accessories));
            UpdateArticleList(model, CodeReaderStructureHelper.GetDiDoCableList(model), GetDiDoCables(model, accessories));
            
            // These two lists are hidden on every run that gets past the null check, whatever the
            // reader offers.
            CodeReaderStructureHelper.GetCableAccessoryList(model).Visible = false;
            CodeReaderStructureHelper.GetGeneralAccessoryList(model).Visible = false;
        }

        /// <summary>
        /// Splits the lens covers into two disjoint sets. Example: with covers A, B and C where
        /// only B is in the "Accessory" group, the extender option is shown with B, and the lens
        /// cover option is shown with A and C. An empty set hides its option, and the option still
        /// receives the empty list. Except also drops duplicate entries.
        /// </summary>
        private void UpdateLensCoversOptions(Graph.IGraph model, IEnumerable<string?> articles)
        {
            List<string?> lensCovers = articles.ToList();

            List<string?> lensCoverExtenders = lensCovers.Where(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, "Accessory")).ToList();
            UserSelectionConfiguratorOptionalString cover = CodeReaderStructureHelper.GetLensCoverExtenderOption(model);
            cover.Visible = lensCoverExtenders.Any();
            SetAvailableValuesAndTrySelectValue(cover, lensCoverExtenders);

            List<string?> items = lensCovers.Except(lensCoverExtenders).ToList();
            UserSelectionConfiguratorOptionalString lensCover = CodeReaderStructureHelper.GetLensCoverOption(model);
            lensCover.Visible = items.Any();
            SetAvailableValuesAndTrySelectValue(lensCover, items);
        }

        /// <summary>
        /// This method is a lazy iterator, so its checks run only when UpdateArticleList enumerates
        /// the result. Both branches yield the same DiDoCable filter and differ only in the
        /// condition that must hold first.
        /// </summary>
        private IEnumerable<string?> GetDiDoCables(Graph.IGraph model, IEnumerable<string?> allAccessories)
        {
            if (IdentSystemType == IdentSystemType.IdentSensor)
            {
                UserSelectionConfiguratorOptionalString communicationModuleMlfb = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);

                // For an IdentSensor system, a module option that is hidden counts as no selection
                // even when it holds a value.
                if (!communicationModuleMlfb.Visible || !communicationModuleMlfb.HasValue)
                {
                    yield break;
                }

                foreach (string? mlfb in allAccessories.Where(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, "DiDoCable")))
                {
                    yield return mlfb;
                }
            }
            else
            {
                UserSelectionConfiguratorOptionalString identCommunicationDevice = CommonStructureHelper.GetIdentCommunicationDeviceOption(model);
                // Only the selection flag is used; the first tuple element is discarded.
                var (_, hasSelection) = TryGetCommunicationOption(identCommunicationDevice);

                if (!hasSelection)
                {
                    yield break;
                }

                foreach (string? mlfb in allAccessories.Where(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, "DiDoCable")))
                {
                    yield return mlfb;
                }
            }
        }

        private IEnumerable<string?> GetLensAccessories(IEnumerable<string?> allAccessories)
        {
            return allAccessories.Where(article => ServiceWrapper.IsMemberOfArticleGroup(article, "LensAccessory"));
        }

        private IEnumerable<string?> GetLensCovers(IEnumerable<string?> allAccessories)
        {
            return allAccessories.Where(article => ServiceWrapper.IsMemberOfArticleGroup(article, "LensCover"));
        }

        private IEnumerable<string?> GetMounting(IEnumerable<string?> allAccessories)
        {
            return allAccessories.Where(article => ServiceWrapper.IsMemberOfArticleGroup(article, "MountingAccessory"));
        }

        private IEnumerable<string?> GetPowerSupplyAccessories(Graph.IGraph model, IEnumerable<string?> allAccessories)
        {
            // Power cables are offered only when the resolved connection is exactly the
            // DirectOrSwitch key. A null or any other value gives an empty sequence.
            if (GetSelectedNonModuleConnection(model) != "RfidConfigurator.CommunicationPage.NonModuleConnection.DirectOrSwitch")
            {
                return Enumerable.Empty<string?>();
            }

            return allAccessories.Where(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, "PowerCable"));
        }

        /// <summary>
        /// Resolves the non-module connection from one of two sources. For system types other than
        /// IdentSensor, it uses the choice history of the "IdentCommunication" target. For
        /// IdentSensor, it uses the non-module connection option in this model.
        /// </summary>
        private string? GetSelectedNonModuleConnection(Graph.IGraph model)
        {
            if (IdentSystemType != IdentSystemType.IdentSensor)
            {
                List<KeyValuePair<string, string?>> communicationChoiceHistory = GetUserSelectionFromTarget("IdentCommunication");

                if (!communicationChoiceHistory.Any())
                {
                    return null;
                }

                // When the history is non-empty, it must contain an entry whose key ends with
                // "ConnectionType", because First throws if no entry matches.
                KeyValuePair<string, string?> state = communicationChoiceHistory.First(item => item.Key.EndsWith("ConnectionType"));

                if (state.Value == null)
                {
                    return null;
                }

                // Only the "Other" connection type leads on to a non-module value. Example:
                // ConnectionType Other plus NonModuleConnection DirectOrSwitch returns
                // DirectOrSwitch, so power cables are offered.
                if(state.Value != "RfidConfigurator.CommunicationPage.ConnectionType.Other")
                {
                    return null;
                }

                // If no key matches, FirstOrDefault returns a default pair whose Value is null, so
                // the result is null.
                return communicationChoiceHistory.FirstOrDefault(item => item.Key.EndsWith("NonModuleConnection")).Value;
            }

            UserSelectionConfiguratorOptionalString option = CommonStructureHelper.GetNonModuleConnectionOption(model);

            // A hidden option counts as no selection even if it still holds a value.
            if (option.Visible && option.HasValue)
            {
                return option.Value;
            }

            return null;
        }

        private IEnumerable<string?> GetWebInterfaceCables(IEnumerable<string?> allAccessories)
        {
            return allAccessories.Where(article => ServiceWrapper.IsMemberOfArticleGroup(article, "WebInterfaceCable"));
        }
    }
}
