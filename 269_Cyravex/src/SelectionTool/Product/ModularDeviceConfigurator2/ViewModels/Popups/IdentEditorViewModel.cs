/*
 * Shows the ident readers (RFID or code-reading devices) wired to the communication module plugged
 * into one slot, and lets the user add, swap or remove them. The constructor resolves that module
 * once and caches its reader limit and the ident data used for compatibility checks. Readers,
 * HasMaxReaderCount and IsReaderAvailable are recomputed from the solution graph on every read, so
 * the handlers change the graph through ChangeIdentConnectionCommand and then raise
 * property-changed notifications to make bound views query them again. Adding and modifying first
 * open IdentItemChooserView modally and act only if a reader was picked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Specific.Ident;
using Cyravex.Business.SelectionTool.Specific.IoLink;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups.Details;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups.Details;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups;

// Shown through the program's popup service (IPopupService.Show, Closed): the program's popup base, not this configurator's own.
public class IdentEditorViewModel : Cyravex.Windows.Prism.Popup.BasePopupViewModel
{
    private readonly Module _communicationModule;

    private readonly int _maxReadersCount;

    private readonly IdentData _data;

    private readonly IDialogService _dialogService;

    private readonly IPopupService _popupService;

    public IdentEditorViewModel(Slot slot, IDialogService dialogService, IPopupService popupService)
    {
        _dialogService = dialogService;
        _popupService = popupService;
        CreateIdentItem = new DelegateCommand(OnCreateIdentItemExecute);
        RemoveConnectionCommand = new DelegateCommand<Connection>(OnRemoveConnectionCommandExecute);
        ModifyConnectionCommand = new DelegateCommand<Connection>(OnModifyConnectionCommand);
        // Resolved once per popup; every later check and command uses this module, and the
        // compatibility checks treat it as an Article to read its Mlfb.
        _communicationModule = slot.PluggedModule(ServiceHelper.SolutionGraph);
        // Cached at construction, so the limit is not re-read while the popup is open.
        _maxReadersCount = IoLinkBusinessHelper.GetMaxReadersCount(ServiceHelper.ProductService, ServiceHelper.SolutionGraph, _communicationModule);
        _data = new IdentData(ServiceHelper.ProductService);
    }

    public DelegateCommand CreateIdentItem { get; set; }

    /// <summary>
    /// Exact equality: with a limit of 2, two readers give true, and one reader gives false.
    /// </summary>
    public bool HasMaxReaderCount => Readers.Count() == _maxReadersCount;

    public bool IsReaderAvailable
    {
        get
        {
            // At the limit, no further reader can be offered; below it, availability depends on
            // whether any device in the graph qualifies.
            if (Readers.Count() != _maxReadersCount)
            {
                return IsRfidDeviceAvailable();
            }

            return false;
        }
    }

    public DelegateCommand<Connection> ModifyConnectionCommand { get; set; }

    /// <summary>
    /// Counts incoming IdentCommunication connections of the module and wraps each in a new
    /// IdentItemViewModel on every enumeration, so each Count() call re-runs the graph query.
    /// </summary>
    public IEnumerable<IdentItemViewModel> Readers => ServiceHelper.SolutionGraph.GetDirectIncomingConnections(_communicationModule, (Connection conn) => conn.ConnectionType == "IdentCommunication").Select((Connection connection) => new IdentItemViewModel(connection));

    public DelegateCommand<Connection> RemoveConnectionCommand { get; set; }

    private bool IsRfidDeviceAvailable()
    {
        // True as soon as one RFID or code-reading device passes the per-device compatibility
        // check.
        return (from device in (from x in ServiceHelper.SolutionGraph.GetIdentifiables<Device>()
                                where x.DeviceTypeId == "RfidSystems" || x.DeviceTypeId == "CodeReadingSystems"
                                select x).ToList()
                where IsAllowedForCommunicationModule(device)
                select device).Count() > 0;
    }

    private bool IsAllowedForCommunicationModule(Device device)
    {
        // The device counts as a reader only through an article in the Reader or MobileCodeReader
        // group; the first such article decides.
        Article article = ServiceHelper.SolutionGraph.GetArticles(device).FirstOrDefault((Article x) => ServiceHelper.ProductService.IsMemberOfArticleGroup(x.Mlfb, "Reader") || ServiceHelper.ProductService.IsMemberOfArticleGroup(x.Mlfb, "MobileCodeReader"));
        if (null == article)
        {
            return false;
        }

        // The reader article must list this module's Mlfb among its allowed communication modules.
        if (!_data.GetCommunicationModuleMlfbs(article.Mlfb).Contains(((Article)_communicationModule).Mlfb))
        {
            return false;
        }

        // Only IO-Link masters go on to the address-space check; any other compatible module
        // accepts the reader here.
        if (!ServiceHelper.ProductService.IsMemberOfArticleGroup(((Article)_communicationModule).Mlfb, "IoLinkMaster"))
        {
            return true;
        }

        // Gathers the modules in the slots of the IO-Link devices on the module's outgoing
        // IoLinkDevice connections, because they already use part of the master's address space.
        IEnumerable<Module> pluggedModulesFromRight = ServiceHelper.SolutionGraph.GetConnections(_communicationModule, identifiableIsTarget: false, (Connection connection) => connection.ConnectionType == "IoLinkDevice").Select((Connection conn) => conn.Target).OfType<Device>()
            .SelectMany((Device ioLinkDevice) => IoLinkBusinessHelper.GetModulesInSlots(ioLinkDevice, ServiceHelper.SolutionGraph));
        Shared.Units.ValueWithUnit availableAddressSpace = IoLinkBusinessHelper.GetAvailableAddressSpace(ServiceHelper.ProductService, _communicationModule, pluggedModulesFromRight.Select((Module article) => article.Mlfb));
        Shared.Units.ValueWithUnit addressSpace = IoLinkBusinessHelper.GetAddressSpace(ServiceHelper.ProductService, article.Mlfb);
        // For example, if 32 units remain and the reader needs 16, it is allowed; if it needed 48,
        // it would be filtered out.
        return availableAddressSpace >= addressSpace;
    }

    private void OnCreateIdentItemExecute()
    {
        IdentItemChooserViewModel identItemChooserViewModel = new IdentItemChooserViewModel(_communicationModule, _dialogService, _popupService);
        _popupService?.ShowModal<IdentItemChooserView>(identItemChooserViewModel);
        // A null selection means the chooser was left without a choice, and nothing is changed.
        if (!(null == identItemChooserViewModel.SelectedReader))
        {
            new ChangeIdentConnectionCommand
            {
                Reader = identItemChooserViewModel.SelectedReader.ReaderDevice,
                CommunicationModule = _communicationModule
            }.Execute(null);
            // Adding a reader can reach the limit, so all three derived properties are announced.
            RaisePropertyChanged("HasMaxReaderCount");
            RaisePropertyChanged("Readers");
            RaisePropertyChanged("IsReaderAvailable");
        }
    }

    private void OnModifyConnectionCommand(Connection connection)
    {
        // The existing connection is handed to the chooser so it opens for this particular reader.
        IdentItemChooserViewModel identItemChooserViewModel = new IdentItemChooserViewModel(_communicationModule, connection, _dialogService, _popupService);
        _popupService?.ShowModal<IdentItemChooserView>(identItemChooserViewModel);
        if (!(null == identItemChooserViewModel.SelectedReader))
        {
            new ChangeIdentConnectionCommand
            {
                Reader = identItemChooserViewModel.SelectedReader.ReaderDevice,
                CommunicationModule = _communicationModule,
                RemoveConnections = new List<Connection> { connection }
            }.Execute(null);
            RaisePropertyChanged("Readers");
            RaisePropertyChanged("IsReaderAvailable");
        }
    }

    private void OnRemoveConnectionCommandExecute(Connection connection)
    {
        // Removal runs at once without a chooser; only the connection to drop is set.
        new ChangeIdentConnectionCommand
        {
            RemoveConnections = new List<Connection> { connection }
        }.Execute(null);
        RaisePropertyChanged("HasMaxReaderCount");
        RaisePropertyChanged("Readers");
        RaisePropertyChanged("IsReaderAvailable");
    }
}
