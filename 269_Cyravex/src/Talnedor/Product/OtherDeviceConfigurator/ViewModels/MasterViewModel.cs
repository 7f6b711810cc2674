/*
 * Edits a device whose type id is "OtherDevice": its articles, network interfaces and ports, its
 * nominal and peak currents, its graphic, GSD-based interface import, and a safety panel supplied
 * by a plugin. Refresh takes the device selected in the state machine, keeps it only if it is an
 * "OtherDevice", rebuilds the lists from it and attaches to the change tracking manager so that
 * later change notifications call Refresh again. Most commands build a business command object,
 * run it with Execute(null) and then reload only the affected collection. Reloads restore the
 * previous selection, by reference for articles and interfaces and by port number for ports.
 * Selecting an interface cascades into rebuilding its ports and re-evaluating the add and remove
 * commands; Reset drops the device and detaches from change tracking.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.OtherDeviceConfigurator;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.IO;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.ComponentModel;
using Cyravex.Text;
using Cyravex.Transaction;
using Cyravex.Windows.Prism;
using Microsoft.Practices.Prism.Commands;
using System.Collections.Generic;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.Talnedor.Product.OtherDeviceConfigurator.ViewModels
{
    /// <summary>
    /// Implements IObserver so the change tracking manager can call ObserverSubjectUpdated after
    /// Refresh has attached it.
    /// </summary>
    public class MasterViewModel : ModuleViewModelBase, Cyravex.DesignPatterns.IObserver
    {
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly IDialogService _dialogService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IProductService _productService;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;

        /// <summary>
        /// Passed to the base constructor as this module's name.
        /// </summary>
        public const string ApplicationModuleName = "OtherDeviceConfigurator";

        /// <summary>
        /// Used as the type of interfaces created by AddNetworkInterfaceCommand and as the protocol
        /// for GSD imports from ".xml" files.
        /// </summary>
        private const string DefaultNetworkInterfaceType = "Profinet";
        private const string DefaultPortType = "PlugType_IE_RJ45";
        /// <summary>
        /// These are text keys, resolved through TextProvider into the actual open-file dialog
        /// filter strings.
        /// </summary>
        private const string DialogFilterGraphics = "Dialog.Filter.Graphics.WithBmp";
        private const string DialogFilterGsd = "Dialog.Filter.Gsd";
        /// <summary>
        /// Stays null until the first LoadArticles; the interface and port collections are created
        /// up front because LoadNetworkInterfaces and LoadPorts read them before replacing or
        /// syncing them.
        /// </summary>
        private ObservableCollection<ArticleViewModel> _articles;
        /// <summary>
        /// Set only by Refresh and cleared by Reset; NominalCurrent, PeakCurrent and the commands
        /// use it, so they are meant to run only after a successful Refresh.
        /// </summary>
        private Device _currentDevice;
        /// <summary>
        /// Obtained from NetworkInterfaceLogic in Refresh; it is the target article of
        /// AddNetworkInterfaceCommand and GsdImportCommand.
        /// </summary>
        private Article _otherDeviceArticle;
        private readonly ISafetyEvaluationPluginLocator _locator;
        private readonly IPluginRepository _pluginRepository;
        private ObservableCollection<NetworkInterfaceViewModel> _networkInterfaces = new ObservableCollection<NetworkInterfaceViewModel>();
        private ArticleViewModel _selectedArticle;
        private NetworkInterfaceViewModel _selectedNetworkInterface;
        private PortViewModel _selectedPort;
        private ObservableCollection<PortViewModel> _ports = new ObservableCollection<PortViewModel>();
        private bool _isSafetyExpanded;
        private INotifyPropertyChanged _safetyContent;
        private readonly NetworkInterfaceLogic _networkInterfaceLogic;
        private readonly PropertiesLogic _propertiesLogic;

        public MasterViewModel(
            IChangeTrackingService changeTrackingService,
            IDialogService dialogService,
            IProductService productService,
            IStateMachineClientBusiness stateMachineClientBusiness,
            ILocaleAppComponent localeAppComponent,
            ISolutionGraph solutionGraph,
            ISafetyEvaluationPluginLocator locator,
            ITextProvider<string> textProvider, 
            IPluginRepository pluginRepository) 
            : base(ApplicationModuleName, textProvider, stateMachineClientBusiness)
        {
            _changeTrackingService = changeTrackingService;
            _dialogService = dialogService;
            _productService = productService;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _localeAppComponent = localeAppComponent;
            _solutionGraph = solutionGraph;
            _locator = locator;
            _pluginRepository = pluginRepository;
            AddArticleCommand = new DelegateCommand(OnAddArticleCommandExecute);
            AddNetworkInterfaceCommand = new DelegateCommand(OnAddNetworkInterfaceCommandExecute);
            // Commands with a CanExecute delegate are re-evaluated only when
            // RaiseCanExecuteChanged is called, which the selection setters and graphic handlers
            // do.
            AddPortCommand = new DelegateCommand(OnAddPortCommandExecute, OnAddPortCommandCanExecute);
            ChooseGraficCommand = new DelegateCommand(OnChooseGraficCommandExecute);
            DeleteGraficCommand = new DelegateCommand(OnDeleteGraficCommandExecute, OnDeleteGraficCommandCanExecute);
            GsdImportCommand = new DelegateCommand(OnGsdImportCommandExecute);
            RemoveArticleCommand = new DelegateCommand(OnRemoveArticleCommandExecute, OnRemoveArticleCommandCanExecute);
            RemoveNetworkInterfaceCommand = new DelegateCommand(OnRemoveNetworkInterfaceCommandExecute, OnRemoveNetworkInterfaceCommandCanExecute);
            RemovePortCommand = new DelegateCommand(OnRemovePortCommandExecute, OnRemovePortCommandCanExecute);
            _networkInterfaceLogic = new NetworkInterfaceLogic(_productService, _solutionGraph);
            // Uses TextProvider from the base class, which the base constructor has already set up
            // by this point.
            _propertiesLogic = new PropertiesLogic(_solutionGraph, _localeAppComponent, productService, TextProvider);
        }

        public DelegateCommand AddArticleCommand { get; }
        public DelegateCommand AddNetworkInterfaceCommand { get; }

        public DelegateCommand AddPortCommand { get; }

        /// <summary>
        /// True when no interface is selected or the selected one is not "AsInterface"; raised from
        /// the SelectedNetworkInterface setter and from Refresh.
        /// </summary>
        public bool ArePortsVisible => SelectedNetworkInterface == null || SelectedNetworkInterface.NetworkType != "AsInterface";

        public ObservableCollection<ArticleViewModel> Articles
        {
            get => _articles;
            set
            {
                // ObservableCollection does not override Equals, so this is a reference check and
                // every newly built collection raises a change.
                if (Equals(value, _articles))
                {
                    return;
                }

                _articles = value;
                RaisePropertyChanged("Articles");
            }
        }

        public DelegateCommand ChooseGraficCommand { get; }
        public DelegateCommand DeleteGraficCommand { get; }

        public System.Windows.Media.Imaging.BitmapImage Graphic
        {
            // A new BitmapImage is created on every read; OnLoad reads the whole file into memory
            // during load instead of keeping the file open, and any exception from the helper, Uri
            // or image creation turns into null.
            get
            {
                if (_currentDevice == null)
                {
                    return null;
                }

                try
                {
                    var graphicPath = OtherDeviceGraphicHelper.GetGraphicPath(_currentDevice);
                    if (graphicPath == null)
                    {
                        return null;
                    }
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(graphicPath)) { CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad, CreateOptions = System.Windows.Media.Imaging.BitmapCreateOptions.None };
                }
                catch
                {
                    return null;
                }
            }
        }

        public DelegateCommand GsdImportCommand { get; }

        public bool IsSafetyExpanded
        {
            get => _isSafetyExpanded;
            set
            {
                if (_isSafetyExpanded == value)
                {
                    return;
                }

                _isSafetyExpanded = value;
                OnPropertyChanged(nameof(IsSafetyExpanded));
                // The panel is rebuilt only when the value actually changes, so Refresh also calls
                // UpdateSafetyContent directly.
                UpdateSafetyContent();
            }
        }

        private void UpdateSafetyContent()
        {
            // The previous view must be hidden through the plugin before it is replaced by the
            // detail or summary view of the current device.
            if (SafetyContent != null)
            {
                SafetyEvaluationPlugin.Hide(SafetyContent);
            }

            if (IsSafetyExpanded)
            {
                SafetyContent = SafetyEvaluationPlugin.ShowDetails(_currentDevice);
            }
            else
            {
                SafetyContent = SafetyEvaluationPlugin.ShowSummary(_currentDevice);
            }
        }

        public ObservableCollection<NetworkInterfaceViewModel> NetworkInterfaces
        {
            get => _networkInterfaces;
            set
            {
                if (Equals(value, _networkInterfaces))
                {
                    return;
                }

                _networkInterfaces = value;
                RaisePropertyChanged("NetworkInterfaces");
            }
        }

        public double NominalCurrent
        {
            get
            {
                // The stored value is converted with the invariant culture, so a stored "2.5"
                // reads as 2.5 under any UI culture; a missing property reads as 0.
                var value = _currentDevice.GetProperty("OtherDeviceNominalCurrent");
                if (value != null)
                {
                    return Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
                }

                return 0;
            }
            set
            {
                // Comparing with the getter means writing the same value, for example 2.5 again,
                // skips SetProperty and the notification.
                if (value.Equals(NominalCurrent))
                {
                    return;
                }

                _currentDevice.SetProperty("OtherDeviceNominalCurrent", value);
                RaisePropertyChanged(nameof(NominalCurrent));
            }
        }

        public double PeakCurrent
        {
            get
            {
                // Same scheme as NominalCurrent, under its own property key.
                var value = _currentDevice.GetProperty("OtherDevicePeakCurrent");
                if (value != null)
                {
                    return Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
                }

                return 0;
            }
            set
            {
                if (value.Equals(PeakCurrent))
                {
                    return;
                }

                _currentDevice.SetProperty("OtherDevicePeakCurrent", value);
                RaisePropertyChanged(nameof(PeakCurrent));
            }
        }

        public ObservableCollection<PortViewModel> Ports
        {
            get => _ports;
            set
            {
                if (Equals(value, _ports))
                {
                    return;
                }

                _ports = value;
                RaisePropertyChanged(nameof(Ports));
            }
        }

        public DelegateCommand RemoveArticleCommand { get; }
        public DelegateCommand RemoveNetworkInterfaceCommand { get; }
        public DelegateCommand RemovePortCommand { get; }

        public INotifyPropertyChanged SafetyContent
        {
            get => _safetyContent;
            // Private so that only UpdateSafetyContent swaps the plugin view.
            private set
            {
                if (Equals(_safetyContent, value))
                {
                    return;
                }

                _safetyContent = value;
                OnPropertyChanged(nameof(SafetyContent));
            }
        }

        /// <summary>
        /// Resolved through the locator on each access rather than cached.
        /// </summary>
        private ISafetyEvaluationPlugin SafetyEvaluationPlugin => _locator.Get();

        public ArticleViewModel SelectedArticle
        {
            get => _selectedArticle;
            set
            {
                if (_selectedArticle == value)
                {
                    return;
                }

                _selectedArticle = value;
                RaisePropertyChanged("SelectedArticle");
                // Removal depends on which article is selected, so its CanExecute is re-queried
                // here.
                RemoveArticleCommand.RaiseCanExecuteChanged();
            }
        }

        public NetworkInterfaceViewModel SelectedNetworkInterface
        {
            get => _selectedNetworkInterface;
            set
            {
                if (_selectedNetworkInterface == value)
                {
                    return;
                }

                _selectedNetworkInterface = value;
                RaisePropertyChanged("SelectedNetworkInterface");
                // LoadPorts reads SelectedNetworkInterface, so the field must be assigned before
                // this call; the command and visibility updates then reflect the new interface and
                // its ports.
                LoadPorts();
                
                AddPortCommand.RaiseCanExecuteChanged();
                RemoveNetworkInterfaceCommand.RaiseCanExecuteChanged();
                RaisePropertyChanged(nameof(ArePortsVisible));
            }
        }

        /// <summary>
        /// Gets or sets the selected port.
        /// </summary>
        /// <value>
        /// The selected port.
        /// </value>
        public PortViewModel SelectedPort
        {
            get => _selectedPort;
            set
            {
                if (_selectedPort == value)
                {
                    return;
                }

                _selectedPort = value;
                RaisePropertyChanged("SelectedPort");
                // Removal depends on the selected port, so its CanExecute is re-queried.
                RemovePortCommand.RaiseCanExecuteChanged();
            }
        }

        private static bool AllowDeviceAppModule(Device device)
        {
            if (null == device)
            {
                return false;
            }

            // Only devices of this type id are handled; Refresh ignores every other selection.
            return device.DeviceTypeId == "OtherDevice";
        }

        /// <summary>
        /// Takes the name from NetworkInterfaceLogic and the sort value from the first missing
        /// sort, then adds the port through AddPortCommand; callers reload the ports afterwards.
        /// </summary>
        private void CreateNewPort(NetworkInterface networkInterface, string portType, bool fromUndefinedPort)
        {
            var portName = _networkInterfaceLogic.GetNewPortName(networkInterface);
            int sort = NetworkHelper.GetFirstMissingPortSort(_solutionGraph, networkInterface);
            var port = SolutionFactory.CreatePort(portName, networkInterface, portType, sort);
            new AddPortCommand{NetworkInterface = networkInterface, Port = port, FromUndefinedPort = fromUndefinedPort}.Execute(null);
        }

        /// <summary>
        /// Numbers real ports from 1 and continues the numbering with placeholder view models that
        /// carry no port. Example: 2 ports and UndefinedPortsCount 3 give real ports 1 and 2 and
        /// placeholders 3, 4 and 5.
        /// </summary>
        private ObservableCollection<PortViewModel> CreatePortViewModels()
        {
            if (SelectedNetworkInterface == null)
            {
                return new ObservableCollection<PortViewModel>();
            }

            var portNumber = 1;
            var ports = NetworkHelper.GetPorts(_solutionGraph, SelectedNetworkInterface.NetworkInterface);
            var result = new List<PortViewModel>();
            foreach (var port in ports)
            {
                result.Add(new PortViewModel(SelectedNetworkInterface.NetworkInterface, port, portNumber));
                portNumber++;
            }

            int? undefinedPortCount = SelectedNetworkInterface.NetworkInterface.GetKeyValueAsInt("UndefinedPortsCount");
            // A null count makes the lifted comparison false, so no placeholders are added.
            for (int i = 0; i < undefinedPortCount; i++)
            {
                var portViewModel = new PortViewModel(SelectedNetworkInterface.NetworkInterface, null, portNumber);
                // Placeholders report a chosen port type through this event, which turns them into
                // real ports; LoadPorts unsubscribes it again.
                portViewModel.PortTypeDefined += OnPortTypeDefined;
                result.Add(portViewModel);
                portNumber++;
            }
            
            return new ObservableCollection<PortViewModel>(result);
        }

        /// <summary>
        /// Reads the first SubslotList element in the document's default namespace and counts its
        /// child elements minus one. Example: 4 child elements give 3 ports. A missing list or any
        /// load or parse error gives 0, and a list with no children gives -1.
        /// </summary>
        private static int GetPortsCount(string path)
        {
            try
            {
                var xDocument = XElement.Load(path);
                var xmlns = xDocument.GetDefaultNamespace();
                var subslotListName = xmlns.GetName("SubslotList");
                var subslotList = xDocument.Descendants(subslotListName).FirstOrDefault();
                if (subslotList == null)
                {
                    return 0;
                }

                // remove empty first element
                return subslotList.Elements().Count() - 1;
            }
            catch (Exception)
            {
                // ignore
            }

            return 0;
        }

        private Device GetSelectedDevice()
        {
            return _stateMachineClientBusiness.GetSelectedDevice();
        }

        private void GsdImport(string path)
        {
            // The comparison is case-sensitive: "a.xml" is imported as Profinet with the port
            // count read from the file, while ".XML" or a non-XML file is imported as "Profibus"
            // with one port.
            var gsdFile = new FileInfo(path).Extension == ".xml";
            var protocol = gsdFile ? DefaultNetworkInterfaceType : "Profibus";
            var portCount = gsdFile ? GetPortsCount(path) : 1;

            new GsdImportCommand
            {
                Article = _otherDeviceArticle,
                NetworkType = protocol,
                PortsCount = portCount
            }.Execute(null);
        }

        /// <summary>
        /// Keeps the previously selected article, rebuilds every view model from the device and
        /// flags those the safety plugin reports as configured, which blocks their removal.
        /// </summary>
        private void LoadArticles()
        {
            var lastArticle = SelectedArticle?.Article;
            var articles = _propertiesLogic.GetArticles(_currentDevice);
            var safetyArticles = SafetyEvaluationPlugin.ConfiguredArticles(_currentDevice).ToList();
            var articleViewModels = new List<ArticleViewModel>();
            foreach (var article in articles)
            {
                var articleViewModel = new ArticleViewModel(_localeAppComponent, _productService, article, _propertiesLogic, _pluginRepository);
                if (safetyArticles.Contains(article))
                {
                    articleViewModel.IsSafetyArticle = true;
                }
                articleViewModels.Add(articleViewModel);
            }

            Articles = new ObservableCollection<ArticleViewModel>(articleViewModels);
            

            // Restores the earlier selection by reference if that article still exists, otherwise
            // selects the first one, or null when there are none.
            if (lastArticle == null || Articles.All(vm => vm.Article != lastArticle))
            {
                SelectedArticle = Articles.FirstOrDefault();
            }
            else
            {
                SelectedArticle = Articles.First(vm => vm.Article == lastArticle);
            }
        }

        /// <summary>
        /// Interfaces load first, which may change the selected interface and so its ports; the
        /// current and graphic properties are then re-read from the device.
        /// </summary>
        private void LoadData()
        {
            LoadNetworkInterfaces();
            LoadArticles();
            RaisePropertyChanged("NominalCurrent");
            RaisePropertyChanged("PeakCurrent");
            RaisePropertyChanged("Graphic");
            DeleteGraficCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Syncs the collection in place: view models whose interface Id no longer exists are
        /// removed and only new interfaces get view models, so existing ones and their state
        /// survive. Only interfaces whose type is listed in NetworkInterfaceViewModel.NetworkTypes
        /// are shown.
        /// </summary>
        private void LoadNetworkInterfaces()
        {
            var lastNetworkInterface = SelectedNetworkInterface?.NetworkInterface;
            var networkInterfaces = _currentDevice.GetNetworkInterfaces(_solutionGraph).Where(ni => NetworkInterfaceViewModel.NetworkTypes.Contains(ni.NetworkType)).ToList();
            
            var toRemove = NetworkInterfaces.Where(x => networkInterfaces.All(y => y.Id != x.NetworkInterface.Id));
            NetworkInterfaces.Remove(toRemove);
            var toAdd = networkInterfaces.Except(NetworkInterfaces.Select(x => x.NetworkInterface));
            foreach (var networkInterface in toAdd)
            {
                var viewModel = new NetworkInterfaceViewModel(_solutionGraph, networkInterface, _productService);
                NetworkInterfaces.Add(viewModel);
            }

            // If the same view model stays selected the setter returns early and ports are not
            // reloaded, which is why Refresh and the port commands call LoadPorts themselves.
            if (lastNetworkInterface == null || NetworkInterfaces.All(vm => vm.NetworkInterface != lastNetworkInterface))
            {
                SelectedNetworkInterface = NetworkInterfaces.FirstOrDefault();
            }
            else
            {
                SelectedNetworkInterface = NetworkInterfaces.First(vm => vm.NetworkInterface == lastNetworkInterface);
            }
            
            // Master chooser visibility is recomputed for every interface, not only new ones,
            // since it can depend on the whole device.
            foreach (var networkInterfaceViewModel in NetworkInterfaces)
            {
                var isCanBeMasterChooserVisible =
                    _networkInterfaceLogic.IsCanBeMasterChooserVisible(networkInterfaceViewModel.NetworkInterface, _currentDevice);
                networkInterfaceViewModel.IsCanBeMasterChooserVisible = isCanBeMasterChooserVisible;
                networkInterfaceViewModel.Refresh();
            }
        }

        /// <summary>
        /// Selection is remembered by port number because CreatePortViewModels builds new view
        /// model instances each time.
        /// </summary>
        private void LoadPorts()
        {
            int? lastPortNumber = null;
            if (SelectedPort != null)
            {
                lastPortNumber = SelectedPort.Number;
            }

            // Old placeholders are unsubscribed before they are dropped so they no longer call
            // OnPortTypeDefined.
            foreach (var port in Ports)
            {
                port.PortTypeDefined -= OnPortTypeDefined;
            }
            Ports = CreatePortViewModels();
            if (lastPortNumber == null || Ports.All(vm => vm.Number != lastPortNumber))
            {
                SelectedPort = Ports.FirstOrDefault();
            }
            else
            {
                SelectedPort = Ports.First(vm => vm.Number == lastPortNumber);
            }
        }

        /// <summary>
        /// Passed to the change tracking manager; it returns the subject only when it is an
        /// enumerable of enumerables and null otherwise.
        /// </summary>
        private static IEnumerable<IEnumerable<object>> NotificationFilter(object subject, object args)
        {
            return !(subject is IEnumerable<IEnumerable<object>> coll)
                ? null
                : coll;
        }

        public void ObserverSubjectUpdated(object sender, object arg)
        {
            // Only the sender's type is checked; any matching notification triggers a full
            // Refresh.
            if (!(sender is IEnumerable<IEnumerable<object>> notifierSubject))
            {
                return;
            }

            Refresh();
        }

        private void OnAddArticleCommandExecute()
        {
            // The new Mlfb is derived from the Mlfbs of the listed articles, and its article text
            // and maker are derived from that Mlfb.
            var newMlfb = _propertiesLogic.GetNewMlfb(Articles.Select(x => x.Article).ToList());
            var newArticleText = _propertiesLogic.GetNewArticleText(newMlfb);
            var maker = _propertiesLogic.GetMaker(newMlfb);
            var createArticleCommand = new CreateArticleCommand
                                           {
                                               ProposedOrderQuantity = 1,
                                               Target = _currentDevice,
                                               Mlfb = newMlfb,
                                               DeviceType = "OtherDevice",
                                               Properties =
                                                   {
                                                       {"ArticleText", newArticleText},
                                                       { "Maker", maker}
                                                   }
                                           };

            createArticleCommand.Execute(null);
            // LoadArticles keeps the previously selected article selected if it still exists.
            LoadArticles();
        }

        private void OnAddNetworkInterfaceCommandExecute()
        {
            new AddNetworkInterfaceCommand
                {
                    Article = _otherDeviceArticle,
                    NetworkInterface = _networkInterfaceLogic.CreateNetworkInterface(DefaultNetworkInterfaceType, _currentDevice)
                }.Execute(null);
            // Only the interface list is reloaded; an unchanged selection keeps its ports as they
            // are.
            LoadNetworkInterfaces();
        }

        private bool OnAddPortCommandCanExecute()
        {
            // Guarantees OnAddPortCommandExecute has an interface to add to.
            return SelectedNetworkInterface != null;
        }

        private void OnAddPortCommandExecute()
        {
            // Adds a regular port of DefaultPortType, not one converted from a placeholder.
            CreateNewPort(SelectedNetworkInterface.NetworkInterface, DefaultPortType, false);
            LoadPorts();
        }

        private void OnChooseGraficCommandExecute()
        {
            var openFileDialog = _dialogService.CreateOpenFileDialog(string.Empty, string.Empty);
            openFileDialog.Filter = this.TextProvider.GetText(DialogFilterGraphics);
            // A cancelled dialog or a file that no longer exists leaves the graphic unchanged.
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            if (!File.Exists(openFileDialog.FileName))
            {
                return;
            }

            // Both the graphic and its path are stored; Graphic reads the path back through
            // OtherDeviceGraphicHelper.
            OtherDeviceGraphicHelper.SetGraphic(_currentDevice, openFileDialog.FileName);
            OtherDeviceGraphicHelper.SetGraphicPath(_currentDevice, openFileDialog.FileName);
            RaisePropertyChanged(nameof(Graphic));
            DeleteGraficCommand.RaiseCanExecuteChanged();
        }

        private bool OnDeleteGraficCommandCanExecute()
        {
            // Each evaluation builds the image through Graphic, so an unreadable file also
            // disables deletion.
            return Graphic != null;
        }
        
        private void OnDeleteGraficCommandExecute()
        {
            // Only SetGraphic is cleared here; Graphic is then re-read through the helper and the
            // command re-evaluated.
            OtherDeviceGraphicHelper.SetGraphic(_currentDevice, null);
            RaisePropertyChanged(nameof(Graphic));
            DeleteGraficCommand.RaiseCanExecuteChanged();
        }

        private void OnGsdImportCommandExecute()
        {
            var openFileDialog = _dialogService.CreateOpenFileDialog(null, null);
            openFileDialog.DefaultExt = null;
            openFileDialog.Filter = this.TextProvider.GetText(DialogFilterGsd);
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // GSD import runs only for an existing file chosen with OK.
            if (!File.Exists(openFileDialog.FileName))
            {
                return;
            }

            GsdImport(openFileDialog.FileName);
            // The import can add interfaces to the device, so the interface list is
            // resynchronised.
            LoadNetworkInterfaces();
        }

        /// <summary>
        /// Called when a placeholder port gets a type: a real port is created with
        /// FromUndefinedPort set, and the reload replaces the placeholder list.
        /// </summary>
        private void OnPortTypeDefined(PortViewModel portViewModel, string portType)
        {
            CreateNewPort(SelectedNetworkInterface.NetworkInterface, portType, true);
            LoadPorts();
        }

        private bool OnRemoveArticleCommandCanExecute()
        {
            // Articles flagged by the safety plugin in LoadArticles cannot be removed.
            return SelectedArticle != null && !SelectedArticle.IsSafetyArticle;
        }

        private void OnRemoveArticleCommandExecute()
        {
            new RemoveArticlesCommand {Articles={SelectedArticle.Article} }.Execute(null);
            LoadArticles();
        }

        private bool OnRemoveNetworkInterfaceCommandCanExecute()
        {
            // Removal is tied to whether the interface's network type may be changed.
            return SelectedNetworkInterface != null && SelectedNetworkInterface.IsNetworkTypeChooserEnabled;
        }

        private void OnRemoveNetworkInterfaceCommandExecute()
        {
            new RemoveNetworkInterfaceCommand{NetworkInterface = SelectedNetworkInterface.NetworkInterface}.Execute(null);
            LoadNetworkInterfaces();
        }

        private bool OnRemovePortCommandCanExecute()
        {
            // Removal is tied to whether the port's type may be changed.
            return SelectedPort != null && SelectedPort.IsPortTypeChooserEnabled;
        }

        private void OnRemovePortCommandExecute()
        {
            new RemovePortCommand{NetworkInterface = SelectedPort.NetworkInterface, Ports = new List<Port> { SelectedPort.Port }}.Execute(null);
            LoadPorts();
        }

        /// <summary>
        /// Runs base.Refresh first; with no selected device or one of another type it returns and
        /// keeps the previous device and lists. LoadPorts runs explicitly after LoadData because an
        /// unchanged interface selection does not rebuild the ports.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            var selectedDevice = GetSelectedDevice();
            if (null == selectedDevice)
            {
                return;
            }

            if (!AllowDeviceAppModule(selectedDevice))
            {
                return;
            }

            _currentDevice = selectedDevice;
            _otherDeviceArticle = _networkInterfaceLogic.GetOtherDeviceArticle(_currentDevice);
            LoadData();
            LoadPorts();
            // Restores the plugin's expansion state for this device; UpdateSafetyContent follows
            // because the setter skips an unchanged value.
            IsSafetyExpanded = SafetyEvaluationPlugin.IsExpanded(_currentDevice);
            UpdateSafetyContent();
            
            // From here on, matching change notifications call ObserverSubjectUpdated and thus
            // Refresh.
            _changeTrackingService.Manager.Attach(this, NotificationFilter);
            RaisePropertyChanged("ArePortsVisible");
        }

        public override void Reset()
        {
            base.Reset();
            _currentDevice = null;
            // Detaching stops change notifications from calling Refresh.
            _changeTrackingService.Manager.Detach(this);
        }
    }
}
