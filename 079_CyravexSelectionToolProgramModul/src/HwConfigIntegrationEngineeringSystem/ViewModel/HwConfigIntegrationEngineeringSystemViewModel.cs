/*
 * Backs the integration dialog. Given the devices to export, it works out which integration
 * formats suit every device and preselects the first. For each of two format keys, it asks
 * IntegrationToEngineeringSystemHelper about each device, passing the product service and a
 * subgraph built from that device's outgoing edges in the solution graph. A format is listed only
 * when all devices pass. When neither passes, a single no-format entry is listed and selected. The
 * export and close commands both publish the current selection in a result message and then set
 * CloseSignal, which the owning module watches to dispose this model.
 */
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.SelectionTool;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;
using Microsoft.Practices.Prism.Commands;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Program.Modules.HwConfigIntegrationEngineeringSystem.ViewModel
{
    public class HwConfigIntegrationEngineeringSystemViewModel : ModuleViewModelBase
    {
        public const string ApplikationModuleName = "HwConfigIntegrationEngineeringSystem";

        public const string CloseSignalChanged = "CloseSignal";
        private readonly IProductService _productService;
        private readonly IMessenger _messenger;

        private bool _closeSignal;

        /// <summary>
        /// exportDevices must not be null, because SetDatas enumerates it with All.
        /// </summary>
        public HwConfigIntegrationEngineeringSystemViewModel(IMessenger messenger, IProductApplicationService productApplicationService, IProductService productService, IEnumerable<Device> exportDevices) 
            : base(ApplikationModuleName, null, null)
        {
            ExportDevices = exportDevices;
            _messenger = messenger;
            _productService = productService;
            CreateCommands();
            // Runs after ExportDevices and _productService are assigned, since SetDatas reads
            // both.
            SetDatas();
        }
        public DelegateCommand ButtonCloseCommand
        {
            get; private set;
        }

        public bool CloseSignal
        {
            get
            {
                return _closeSignal;
            }
            set
            {
                _closeSignal = value;
                // Every set notifies, and the module treats each notification as a close.
                RaisePropertyChanged(CloseSignalChanged);
            }
        }

        private void CreateCommands()
        {
            ExportDevicesCommand = new DelegateCommand(OnExportDevicesCommandExecute);
            ButtonCloseCommand = new DelegateCommand(OnButtonCloseCommandExecute);
        }

        /// <summary>
        /// Clears the commands and the selection; ExportDevices and the list of formats stay set.
        /// </summary>
        public override void Dispose()
        {
            ExportDevicesCommand = null;
            ButtonCloseCommand = null;
            SelectedEngineeringSystem = null;
        }

        public IEnumerable<Device> ExportDevices
        {
            get; set;
        }

        public DelegateCommand ExportDevicesCommand
        {
            get; private set;
        }
         /// <summary>
         /// Publishing before setting CloseSignal lets subscribers receive the result before the
         /// module disposes this model.
         /// </summary>
         private void OnButtonCloseCommandExecute()
        {
            _messenger.Publish(new HwConfigIntegrationEngineeringSystemResultTechMessage(this, SelectedEngineeringSystem));
            CloseSignal = true;
        }

        /// <summary>
        /// Behaves exactly like the close command: it publishes the current selection, then signals
        /// close.
        /// </summary>
        private void OnExportDevicesCommandExecute()
        {
            _messenger.Publish(new HwConfigIntegrationEngineeringSystemResultTechMessage(this, SelectedEngineeringSystem));
            CloseSignal = true;
        }       

        private void SetDatas()
        {
            PossibleEngineeringSystems = new List<string>();
            // Resolved once and reused for every device's subgraph.
            var graph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            // All stops at the first failing device and returns true for an empty sequence, so an
            // empty device list lists both formats. Example: device A passes the GSD check and
            // device B fails it, so the GSD format is not added.
            if (ExportDevices.All(dev => IntegrationToEngineeringSystemHelper.IsIntegrationPossibleForDevice(dev,
                    _productService, graph.CreateSubGraphFromOutgoingEdges(dev), "IntegrationOverGsdOrGsdmlFile")))
            {
                PossibleEngineeringSystems.Add("IntegrationToEngineeringSystem.IntegrationOverGsdOrGsdmlFile");
            }
            if (ExportDevices.All(dev => IntegrationToEngineeringSystemHelper.IsIntegrationPossibleForDevice(dev,
                    _productService, graph.CreateSubGraphFromOutgoingEdges(dev), "IntegrationOverStep7V5xNativeOrHsp")))
            {
                PossibleEngineeringSystems.Add("IntegrationToEngineeringSystem.IntegrationOverStep7V5xNativeOrHsp");
            }
            // If both formats pass, the GSD entry comes first and is selected. If only the Step 7
            // one passes, that entry is selected.
            if (PossibleEngineeringSystems.Any())
            {
                SelectedEngineeringSystem = PossibleEngineeringSystems.First();
            }
            else
            {
                // The fallback entry keeps the list non-empty and the selection non-null.
                PossibleEngineeringSystems.Add("IntegrationToEngineeringSystem.NoExportFormatPossible");
                SelectedEngineeringSystem = PossibleEngineeringSystems.First();
            }
        }

        /// <summary>
        /// Holds key strings with the IntegrationToEngineeringSystem prefix, in the order they were
        /// added by SetDatas.
        /// </summary>
        public List<string> PossibleEngineeringSystems { get; set; }
        public string SelectedEngineeringSystem { get; set; }
    }
}
