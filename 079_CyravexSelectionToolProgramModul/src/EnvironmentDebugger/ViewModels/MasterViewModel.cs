/*
 * Drives a debugging dialog that renders the network graphics of the device currently selected in
 * the business state machine and logs how long each stage takes. The constructor resolves the
 * solution graph, product service and business state machine from the service locator and
 * registers the commands. Each Refresh runs DefineNetworkView, which builds logical, topological
 * and 24 V DC presenters, exports their images, records steps into ProcessSteps and publishes each
 * presenter's network components. Dispose releases the three presenters, and both commands only
 * signal the dialog to close.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Windows.Prism;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Program.Modules.EnvironmentDebugger.ValueObject;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.SelectionTool.Program.Modules.EnvironmentDebugger.ViewModels
{
    public class MasterViewModel : DialogViewModelBase
    {
        /// <summary>
        /// Passed to the base constructor as this dialog's module name.
        /// </summary>
        public const string ApplikationModuleName = "Environment-Debugger";

        #region Private Fields

        private readonly IStateMachineClientBusiness _businessStateMachine;

        private IGraphicPresenterArea _graphicPresenterDc24Volt;
        private IGraphicPresenterArea _graphicPresenterLogical;
        private IGraphicPresenterArea _graphicPresenterTopological;
        private ObservableCollection<ProcessStep> _processSteps;

        /// <summary>
        ///     Factory zum Holen von Produkten und Infos zum Produkt
        /// </summary>
        private readonly IProductService _productService;

        /// <summary>
        ///     Lösungsgraph
        /// </summary>
        private readonly ISolutionGraph _solutionGraph;

        #endregion

        #region Construction

        public MasterViewModel() : base(ApplikationModuleName)
        {
            _solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            _productService = ServiceLocator.Current.GetInstance<IProductService>();
            _businessStateMachine = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();

            RegistCommands();
        }

        #endregion

        #region Public Properties

        public IGraphicPresenterArea GraphicPresenterDc24Volt
        {
            get { return _graphicPresenterDc24Volt; }
            set
            {
                _graphicPresenterDc24Volt = value;
                RaisePropertyChanged("GraphicPresenterDc24Volt");
            }
        }

        public IGraphicPresenterArea GraphicPresenterLogical
        {
            get { return _graphicPresenterLogical; }
            set
            {
                _graphicPresenterLogical = value;
                RaisePropertyChanged("GraphicPresenterLogical");
            }
        }

        public IGraphicPresenterArea GraphicPresenterTopological
        {
            get { return _graphicPresenterTopological; }
            set
            {
                _graphicPresenterTopological = value;
                RaisePropertyChanged("GraphicPresenterTopological");
            }
        }

        /// <summary>
        /// These auto-properties raise no change notification themselves; DefineNetworkView raises
        /// it after assigning them.
        /// </summary>
        public IEnumerable<IGraphicPresenterArea> NetworkComponentsDc24Volt { get; set; }
        public IEnumerable<IGraphicPresenterArea> NetworkComponentsLogical { get; set; }
        public IEnumerable<IGraphicPresenterArea> NetworkComponentsTopological { get; set; }

        /// <summary>
        /// Created on first access; entries are only appended, so each Refresh adds to the steps of
        /// earlier runs.
        /// </summary>
        public ObservableCollection<ProcessStep> ProcessSteps => _processSteps ?? (_processSteps = new ObservableCollection<ProcessStep>());

        #endregion

        #region Private Methods

        private void AddProcessStep(string stepText, TimeSpan stepTime)
        {
            ProcessSteps.Add(new ProcessStep(stepText, stepTime));
        }

        private void DefineNetworkView()
        {
            if (_businessStateMachine == null)
            {
                return;
            }

            // When the current state is not a selection state, the method returns without logging
            // anything.
            if (!(_businessStateMachine.GetCurrentState() is SelectionState selectionState))
            {
                return;
            }

            Device device = null;
            if (selectionState is DevicesSelectedState deviceSelectedState)
            {
                device = deviceSelectedState.Device;
            }

            // A selection state other than DevicesSelectedState also ends here, logging a step
            // with a zero duration.
            if (null == device)
            {
                AddProcessStep("No device selected!!", default);
                return;
            }

            AddProcessStep("Define Graphic.", default);
            // The stopwatch runs across both stages without a restart, so the second logged time
            // is cumulative: 120 ms to build and 80 ms to export logs 120 ms, then 200 ms.
            var watch = Stopwatch.StartNew();
            // The meta information differs only in the image type, and the factory is called once
            // per type with the same device.
            var graphicMetaInfos = new GraphicMetaInfos(_solutionGraph, _productService, ImageTypes.NetworkLogical);
            GraphicPresenterLogical = GraphicPresenterFactory.GetGraphicPresenter(device, graphicMetaInfos);
            graphicMetaInfos = new GraphicMetaInfos(_solutionGraph, _productService, ImageTypes.NetworkTopological);
            GraphicPresenterTopological = GraphicPresenterFactory.GetGraphicPresenter(device, graphicMetaInfos);
            graphicMetaInfos = new GraphicMetaInfos(_solutionGraph, _productService, ImageTypes.NetworkDc24);
            GraphicPresenterDc24Volt = GraphicPresenterFactory.GetGraphicPresenter(device, graphicMetaInfos);
            AddProcessStep("Graphic created", watch.Elapsed);

            var logicalSize = GraphicPresenterLogical.ExportImage();
            var topologicalSize = GraphicPresenterTopological.ExportImage();
            var dc24voltSize = GraphicPresenterDc24Volt.ExportImage();

            watch.Stop();
            AddProcessStep("Get Size of Graphic", watch.Elapsed);

            // Each export result is logged as text with no duration, in logical, topological, DC
            // order.
            AddProcessStep(logicalSize.ToString(), default);
            AddProcessStep(topologicalSize.ToString(), default);
            AddProcessStep(dc24voltSize.ToString(), default);

            NetworkComponentsLogical = GraphicPresenterLogical.GetNetworkComponents();
            NetworkComponentsTopological = GraphicPresenterTopological.GetNetworkComponents();
            NetworkComponentsDc24Volt = GraphicPresenterDc24Volt.GetNetworkComponents();

            RaisePropertyChanged("NetworkComponentsLogical");
            RaisePropertyChanged("NetworkComponentsTopological");
            RaisePropertyChanged("NetworkComponentsDc24Volt");
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Releases the base first, then any presenters that were created; they stay null when no
        /// device was selected.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            GraphicPresenterLogical?.Dispose();
            GraphicPresenterTopological?.Dispose();
            GraphicPresenterDc24Volt?.Dispose();
        }

        #endregion

        #region Private Methods

        private void OnCancelCommandExecute()
        {
            // Cancel and Close behave the same: both request closing, flagged as not initiated by
            // the program.
            RaiseCommandSignal(CommandSignals.Close, isInitiatedByProgram: false);
        }

        private void OnCloseCommandExecute()
        {
            RaiseCommandSignal(CommandSignals.Close, isInitiatedByProgram: false);
        }

        #endregion

        #region ViewModelBase Members

        public override void Refresh()
        {
            base.Refresh();

            DefineNetworkView();
        }

        /// <summary>
        /// Called from the constructor; because it is sealed, no derived override runs there, and
        /// both commands are always executable.
        /// </summary>
        public sealed override void RegistCommands()
        {
            base.RegistCommands();

            CancelCommand = new DelegateCommand(OnCancelCommandExecute, () => true);
            CloseCommand = new DelegateCommand(OnCloseCommandExecute, () => true);
        }

        #endregion
    }
}
