/*
 * Shows the mobile reader choice when the stationary-or-mobile option is visible and set to
 * mobile. It then offers every member of the MobileCodeReader group in the CodeReadingSystems
 * catalog.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
    internal class MobileReaderMlfbs : IdentTriggeredActionBase
    {
        public MobileReaderMlfbs(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "StationaryOrMobile";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorOptionalString stationaryOrMobileOption = CodeReaderStructureHelper.GetStationaryOrMobileOption(model);
            // A hidden option, no value or any other value hides the mobile reader option. Its
            // available values are then left unchanged because of the early return.
            bool optionsVisible = stationaryOrMobileOption.Visible && stationaryOrMobileOption.ValueIsEqualTo("CodeReaderConfigurator.System.StationaryOrMobile.Mobile");
            
            UserSelectionConfiguratorOptionalString mobileReaderMlfbOption = CodeReaderStructureHelper.GetMobileReaderMlfbOption(model);
            mobileReaderMlfbOption.Visible = optionsVisible;

            if (!optionsVisible)
            {
                return;
            }

            // The offered list comes from the catalog group alone and does not depend on any other
            // selection.
            IEnumerable<string> mobileMembers = ServiceWrapper.GetMembersOfArticleGroup("CodeReadingSystems", "MobileCodeReader");
            SetAvailableValuesAndTrySelectValue(mobileReaderMlfbOption, mobileMembers);
        }
    }
}
