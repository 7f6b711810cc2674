/*
 * Page listing the devices the service wrapper reports as unknown. Refresh runs the base refresh
 * and then reloads the list from the wrapper, and Reset empties it before the base reset. This
 * class never replaces the collection and only changes its contents, so anything bound to
 * UnknownDevices sees the updates through its change notifications.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Core;
using System.Collections.ObjectModel;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.ImportConfigurator.ViewModels
{
    public class UnknownDevicesPageViewModel : PageViewModel
    {
        /// <summary>
        /// Initialized at construction so the list exists, empty, before the first Refresh.
        /// </summary>
        public ObservableCollection<Device> UnknownDevices { get; set; }= new ObservableCollection<Device>();
        
        public UnknownDevicesPageViewModel(IUserSelectionConfiguratorCore core,
                                           UserSelectionConfiguratorComposition compositionModel,
                                           ServiceWrapper serviceWrapper) : base(core,
                                                                                 compositionModel,
                                                                                 "TiaPortal.ImportConfigurator",
                                                                                 "/Program.TiaPortalOpenness;component/Views/Icons/")
        {
            _serviceWrapper = serviceWrapper;
        }

        private readonly ServiceWrapper _serviceWrapper;
        
        public override bool DisableIfInvisible => false;

        /// <summary>
        /// Clears the list and fills it again, so every Refresh shows each device once.
        /// </summary>
        private void Init()
        {
            UnknownDevices.Clear();
            // GetUnknownDevices is queried on every refresh, so the list follows the wrapper's
            // current state.
            foreach (var unknownPlc in _serviceWrapper.GetUnknownDevices())
            {
                UnknownDevices.Add(unknownPlc);
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            Init();
        }

        public override void Reset()
        {
            UnknownDevices.Clear();
            // After Reset the collection is empty and stays bound, so Refresh can fill it again.

            base.Reset();
        }
    }
}
