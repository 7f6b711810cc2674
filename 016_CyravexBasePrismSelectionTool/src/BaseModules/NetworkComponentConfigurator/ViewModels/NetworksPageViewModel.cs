/*
 * View model for the "Networks" page. It exposes the bound list of network units and a
 * VPN-exceeded yes/no option. The command that creates a new unit exists only when several units
 * are allowed; otherwise it stays null. Setting ShowDescription pushes the value down to each
 * NetworkUnitViewModel in the list.
 */
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Collections;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.ViewModels
{
    public class NetworksPageViewModel : PageViewModel
    {
        public NetworksPageViewModel(IUserSelectionConfiguratorCore core, bool canHaveMultipleNetworkUnits)
            : base(core, core.GetPage("Networks"), "NetworkComponentConfigurator", null, null)
        {
            CanHaveMultipleNetworkUnits = canHaveMultipleNetworkUnits;

            if (canHaveMultipleNetworkUnits)
            {
                // When multiple units are not allowed, CreateNewNetworkUnitCommand stays null, so
                // any binding to it must tolerate null.
                CreateNewNetworkUnitCommand = new DelegateCommand(OnCreateNewNetworkUnitCommandExecute);
            }
        }

        public bool CanHaveMultipleNetworkUnits { get; }

        public DelegateCommand CreateNewNetworkUnitCommand { get; private set; }

        /// <summary>
        /// Returning false keeps the page enabled even when it is not visible.
        /// </summary>
        public override bool DisableIfInvisible => false;

        #region Properties

        [UserSelectionList("NetworksUnits")]
        public ObservableUserSelectionList NetworkUnits { get; set; }

        public override bool ShowDescription
        {
            get => base.ShowDescription;
            set
            {
                // The base value is set first, because the lambda below reads ShowDescription back
                // through the getter.
                base.ShowDescription = value;
                // Only NetworkUnitViewModel entries receive the flag; other element types in the
                // list are skipped.
                NetworkUnits.Where(unit => unit is NetworkUnitViewModel).Cast<NetworkUnitViewModel>().ForEach(unit => unit.ShowDescription = ShowDescription);
                RaisePropertyChanged(nameof(ShowDescription));
            }
        }

        [UserSelectionBoolOption("VpnExceeded")]
        public YesNoOptionViewModel VpnExceededOption { get; set; }
        #endregion

        #region Methods

        private void OnCreateNewNetworkUnitCommandExecute()
        {
            // The new element is created by the bound list itself, which links it to the
            // NetworksUnits entry of the model.
            NetworkUnits.CreateNewElement();
        }

        #endregion
    }
}
