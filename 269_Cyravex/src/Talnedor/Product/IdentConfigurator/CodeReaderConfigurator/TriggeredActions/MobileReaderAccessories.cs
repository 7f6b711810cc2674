/*
 * Fills the cable, power supply, mounting and general accessory lists for the selected mobile
 * reader. It takes the reader's accessories from the base GetAllAccessories and splits them by
 * article group, one list per group. The whole list goes to UpdateArticleList. It also hides five
 * accessory elements whenever a mobile reader is selected.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
    internal class MobileReaderAccessories : AccessoriesBase
    {
        public MobileReaderAccessories(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice)
            : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                // Base triggers come first, so the action still reacts to everything
                // AccessoriesBase listens to. It also reacts to the mobile reader and
                // communication device options.
                foreach (string trigger in base.Triggers)
                {
                    yield return trigger;
                }

                yield return "MobileCodeReaderMlfb";
                yield return "IdentCommunicationDevice";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // With no mobile reader selected, the method returns and every list keeps its current
            // content and visibility.
            string selectedMobileReader = CodeReaderHelper.GetSelectedMobileReader(model);
            if (selectedMobileReader == null)
            {
                return;
            }

            // The list is materialised once because each of the four group filters below
            // enumerates it again.
            List<string> allAccessories = GetAllAccessories(model, selectedMobileReader).ToList();

            // An accessory in several groups lands in each matching list. One in none of the four
            // groups appears in no list.
            UpdateArticleList(model, CodeReaderStructureHelper.GetCableAccessoryList(model), GetCables(allAccessories));
            UpdateArticleList(model, CodeReaderStructureHelper.GetPowerSupplyAccessoryList(model), GetPowerSupplies(allAccessories));
            UpdateArticleList(model, CodeReaderStructureHelper.GetMountingAccessoryList(model), GetMounting(allAccessories));
            UpdateArticleList(model, CodeReaderStructureHelper.GetGeneralAccessoryList(model), GetGeneralAccessories(allAccessories));

            // These five elements are hidden unconditionally for any selected mobile reader,
            // whatever the accessories contain.
            CodeReaderStructureHelper.GetWebInterfaceCableList(model).Visible = false;
            CodeReaderStructureHelper.GetLensCoverOption(model).Visible = false;
            CodeReaderStructureHelper.GetLensCoverExtenderOption(model).Visible = false;
            CodeReaderStructureHelper.GetLensAccessoryList(model).Visible = false;
            CodeReaderStructureHelper.GetDiDoCableList(model).Visible = false;
        }

        /// <summary>
        /// The four Get helpers return lazy filters over the same accessory list and differ only in
        /// the article group name.
        /// </summary>
        private IEnumerable<string> GetCables(IEnumerable<string> allAccessories)
        {
            return allAccessories.Where(article => ServiceWrapper.IsMemberOfArticleGroup(article, "Cable"));
        }

        private IEnumerable<string> GetGeneralAccessories(IEnumerable<string> allAccessories)
        {
            return allAccessories.Where(article => ServiceWrapper.IsMemberOfArticleGroup(article, "IdentAccessory"));
        }

        private IEnumerable<string> GetMounting(IEnumerable<string> allAccessories)
        {
            return allAccessories.Where(article => ServiceWrapper.IsMemberOfArticleGroup(article, "MountingAccessory"));
        }

        private IEnumerable<string> GetPowerSupplies(IEnumerable<string> allAccessories)
        {
            return allAccessories.Where(article => ServiceWrapper.IsMemberOfArticleGroup(article, "PowerSupply"));
        }
    }
}
