/*
 * Finds the ident reader devices in the solution graph that can be attached to one communication
 * module, and wraps each one in a ReaderItemViewModel for a chooser popup. The constructor stores
 * its services, builds an IdentData on the product service, and fills ReaderItems. The list is
 * first narrowed to RFID and code-reading devices. Each device must then hold a reader article
 * that IdentData lists as compatible with the module's Mlfb. For an IO-Link master, the module
 * must also have enough free address space, counted from the modules already in its IO-Link
 * devices' slots.
 */
using System.Collections.Generic;
using System.Linq;

using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;

using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Specific.IoLink;
using Cyravex.Business.SelectionTool.Specific.Ident;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups.Details
{
    // Shown through the program's popup service (IPopupService.Show/ShowModal, Closed): the program's popup base, not this configurator's own.
    using BasePopupViewModel = Cyravex.Windows.Prism.Popup.BasePopupViewModel;

    public class IdentItemChooserViewModel : BasePopupViewModel
    {
        /// <summary>
        /// Passes a null connection source, so no existing module is left out of the address-space
        /// count.
        /// </summary>
        public IdentItemChooserViewModel(Article communicationModule, IDialogService dialogService, IPopupService popupService)
                : this(communicationModule, null, dialogService, popupService)
        {
        }

        /// <summary>
        /// When connectionSource is given and its source device's first ordered module is an
        /// IO-Link reader, that module is not counted as using the master's address space.
        /// </summary>
        public IdentItemChooserViewModel(Article communicationModule, Connection connectionSource,
                IDialogService dialogService, IPopupService popupService)
        {
            _communicationModule = communicationModule;
            _dialogService = dialogService;
            _popupService = popupService;
            _data = new IdentData(ServiceHelper.ProductService);
            // Runs after every field is set, because the allowance check reads _data and
            // _communicationModule whenever ReaderItems is enumerated.
            DefineReaderItems(connectionSource);
        }

        /// <summary>
        /// Enumerating ReaderItems runs the allowance filter and builds item view models until the
        /// first match is found.
        /// </summary>
        public bool AnyReaders => this.ReaderItems.Any();
        public IEnumerable<ReaderItemViewModel> ReaderItems { get; set; }
        public ReaderItemViewModel SelectedReader { get; set; }

        private readonly Article _communicationModule;
        private readonly IdentData _data;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;

        private void DefineReaderItems(Connection? connectionSource)
        {
            var devices = this.GetRfidDevices(connectionSource);
            // Select is deferred, so each enumeration of ReaderItems builds new
            // ReaderItemViewModel instances.
            this.ReaderItems = devices.Select(reader => new ReaderItemViewModel(reader, this._dialogService, this._popupService));
        }

        private IEnumerable<Device> GetRfidDevices(Connection? connectionSource)
        {
            // ToList fixes only the ident-device list; the allowance filter after it still runs on
            // every enumeration.
            return ServiceHelper.SolutionGraph.GetIdentifiables<Device>().Where(IsIdentDevice).ToList().Where(x => this.IsAllowedForCommunicationModule(x, connectionSource));
        }

        /// <summary>
        /// The checks run from cheapest to costliest, and the first failing check returns false.
        /// </summary>
        private bool IsAllowedForCommunicationModule(Device device, Connection? connectionSource)
        {
            var reader = ServiceHelper.SolutionGraph.GetArticles(device).FirstOrDefault(IsReader);
            if (reader == null)
            {
                return false;
            }

            // Gets the communication-module Mlfbs that suit this reader's Mlfb; if the current
            // module's Mlfb is not among them, the device is rejected.
            if (!this._data.GetCommunicationModuleMlfbs(reader.Mlfb).Contains(this._communicationModule.Mlfb))
            {
                return false;
            }

            // Modules outside the IoLinkMaster group need no address-space check, so compatibility
            // alone decides.
            if (!ServiceHelper.ProductService.IsMemberOfArticleGroup(this._communicationModule.Mlfb, "IoLinkMaster"))
            {
                return true;
            }

            // Follows the master's IoLinkDevice connections, keeps the targets that are Devices,
            // and gathers the modules in their slots as the occupied address space.
            IEnumerable<Module> modules = ServiceHelper.SolutionGraph.GetConnections(this._communicationModule, false, conn => conn.ConnectionType == "IoLinkDevice")
                                                       .Select(conn => conn.Target).OfType<Device>()
                                                       .SelectMany(ioLinkDevice => IoLinkBusinessHelper.GetModulesInSlots(ioLinkDevice, ServiceHelper.SolutionGraph));

            if (connectionSource != null)
            {
                List<Module> connectionSourceModules = ((Device)connectionSource.Source).GetArticlesAllWithOrderOnly<Module>(ServiceHelper.SolutionGraph).ToList();
                if (IoLinkBusinessHelper.IsReader(ServiceHelper.ProductService, connectionSourceModules.FirstOrDefault()?.Mlfb))
                {
                    // Filters by Id, so only that one module is removed from the count even when
                    // other modules share its Mlfb.
                    modules = modules.Where(x => x.Id != connectionSourceModules.FirstOrDefault()?.Id);
                }
            }

            var addressSpace = IoLinkBusinessHelper.GetAvailableAddressSpace(ServiceHelper.ProductService, this._communicationModule, modules.Select(article => article.Mlfb));
            var readerAddressSpace = IoLinkBusinessHelper.GetAddressSpace(ServiceHelper.ProductService, reader.Mlfb);

            // Equal values pass: with 8 units free and a reader that needs 8, the device is
            // allowed; if the reader needs 10, it is not.
            return addressSpace >= readerAddressSpace;
        }

        /// <summary>
        /// Only these two device type ids count as ident devices; every other device is dropped
        /// before the article lookups.
        /// </summary>
        private static bool IsIdentDevice(Device device) => device.DeviceTypeId == "RfidSystems" 
                                                         || device.DeviceTypeId == "CodeReadingSystems";

        /// <summary>
        /// Only the Reader and MobileCodeReader groups are recognised here; HandheldReader is not
        /// one of them.
        /// </summary>
        private static bool IsReader(Article article) => ServiceHelper.ProductService.IsMemberOfArticleGroup(article.Mlfb, "Reader")
                                               || ServiceHelper.ProductService.IsMemberOfArticleGroup(article.Mlfb, "MobileCodeReader");
    }
}
