/*
 * Decides when the engineering software connection module is shown for a device and adds a memory
 * card check when connections are applied. The module appears only for devices that need one of
 * three kinds of engineering software according to the helper checks. When the added connections
 * include a SiplusRic software, the change is dropped if that software is already connected to
 * another device, and the user is asked to settle conflicting memory cards before the base class
 * applies it; every other change goes straight to the base class.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.SoftwareForHardware.Models;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Logging;
using Cyravex.SelectionTool.Product.SoftwareConnections.ViewModel;
using Cyravex.SelectionTool.Product.SoftwareConnections.ViewModel.Master;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Talnedor.Product.SoftwareConnections.View;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Text;

namespace Cyravex.Talnedor.Product.SoftwareConnections.ViewModel.Master
{
    public class EngineeringSoftwareViewModel : BaseMasterViewModel
    {
        #region Construction and Destruction
        public EngineeringSoftwareViewModel(IPopupService popupService, ISolutionGraph solutionGraph, IProductService productService, ILocaleAppComponent localeAppComponent, ITextAppComponent textAppComponent, IChangeTrackingService changeTrackingService) 
            : base(popupService, "EngineeringSoftwareConnections", solutionGraph, productService, localeAppComponent, textAppComponent, changeTrackingService)
        {
        }
        #endregion


        #region Properties
        public override string AddConnectionTextId
        {
            get { return AddEngineeringConnection; }
        }
        protected override string SoftwareSelectorType => "EngineeringSoftware";
        #endregion

        #region Methods
        /// <summary>
        /// Non-device selections hide the module; a device shows it as soon as any of the three
        /// checks holds, evaluated left to right and stopping at the first true one.
        /// </summary>
        public override bool IsModuleVisible(Identifiable selectedBusinessItem)
        {
            var device = selectedBusinessItem as Device;
            if (device == null)
            {
                return false;
            }

            return SoftwareForHardwareHelper.CheckDeviceRequireStep7(device) 
                || SoftwareForHardwareHelper.CheckDeviceRequireWinCc(device) 
                || SoftwareForHardwareHelper.CheckDeviceRequireOdkSoftware(device, SolutionGraph, ProductService);
        }

        protected override void ExecuteBusinessCommand(IEnumerable<SoftwareConnectionViewModel> addedViewModels, IEnumerable<SoftwareConnectionViewModel> removedViewModels)
        {
            // Materialized once because the list is searched here, searched again by
            // AlreadyConnectedToOtherDevice and then handed to the base class.
            var addedConnections = addedViewModels.ToList();
            var siPlusRicEngineeringConnection = addedConnections.FirstOrDefault(IsSiplusRicSoftware);
            if (siPlusRicEngineeringConnection == null)
            {
                base.ExecuteBusinessCommand(addedConnections, removedViewModels);
                return;
            }

            // Reads the added SiplusRic connection, which exists here because a SiplusRic
            // entry was found.
            if (AlreadyConnectedToOtherDevice(addedConnections))
            {
                // Returning here applies neither the added nor the removed connections.
                return;
            }

            var accessor = new MemoryCardAccessor(Device, SolutionGraph, ProductService, siPlusRicEngineeringConnection.SoftwareDevice);
            if (ConflictingMemoryCardsExist(accessor))
            {
                var memoryCardsPopupViewModel = new ConflictingMemoryCardsPopupViewModel(accessor, ProductService, SolutionGraph, TextAppComponent.CurrentCulture);
                // The modal call waits until the popup closes; its close state decides whether the
                // base class still applies the connections.
                var result = PopupService.ShowModal<ConflictingMemoryCardsView>(memoryCardsPopupViewModel);
                
                // Either of these two close states skips the base call, so the added and removed
                // connections are not applied here; any other close state falls through to the
                // normal apply.
                var resultWithoutTransfer = result.ResultState == PopupCloseStates.ApplyModuleAndExecuteActions ||
                                         result.ResultState == PopupCloseStates.ModuleApplied;

                if (!resultWithoutTransfer)
                {
                    base.ExecuteBusinessCommand(addedConnections, removedViewModels);
                }                
            }
            else
            {
                base.ExecuteBusinessCommand(addedConnections, removedViewModels);
            }
        }

        private bool AlreadyConnectedToOtherDevice(List<SoftwareConnectionViewModel> connections)
        {
            var engineeringSoftwareConnection = connections.First(IsSiplusRicSoftware).SoftwareConnection;
            return engineeringSoftwareConnection.OtherConnectedDevices.Any();
        }

        /// <summary>
        /// A conflict needs both sides to have a memory card with different Mlfb values: cards A
        /// and B conflict, A and A do not, and a missing card on either side never conflicts.
        /// </summary>
        private static bool ConflictingMemoryCardsExist(IMemoryCardAccessor memoryAccessor)
        {
            return memoryAccessor.ControllerHasMemoryCard()
                   && memoryAccessor.SoftwareHasMemoryCard()
                   && memoryAccessor.GetControllerMemoryCardMlfb() != memoryAccessor.GetSoftwareMemoryCardMlfb();
        }

        /// <summary>
        /// Only the first SiplusRic connection found is examined, and the type id must match
        /// exactly, including case.
        /// </summary>
        private static bool IsSiplusRicSoftware(SoftwareConnectionViewModel added)
        {
            return added.SoftwareDevice.DeviceTypeId == "SiplusRic";
        }

        #endregion
    }
}
