/*
 * Configuration page module for an electrical load under the UL method. OnShow builds an
 * ElectricalLoadUlConfigureViewModel for the device and registers it with the backend change
 * tracker. OnHide reverses this by unregistering and disposing it, so calls to the two are
 * expected in pairs. Each shown page gets its own save command. That command writes the load
 * passed as its parameter back to the graph for that device. The page is always visible, and its
 * title is looked up from the "Configure" text id.
 */
using Siemens.Dalrilin.CPD.Product.Objects.Load.Modules;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl.ViewModels;
using Siemens.Dalrilin.CPD.Common.Ui;
using System.ComponentModel;
using Cyravex.Plugin;
using System.Globalization;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl.Modules
{
    /// <summary>
    /// Configuration page module for an electrical load with the UL method
    /// </summary>
    public class ElectricalLoadUlConfigureModule : ElectricalLoadUlConfigureModuleBase
    {
        readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironmentUl;
        readonly ILoadDataProviderUl m_LoadDataProvider;
        readonly IInfeedUlHelper m_InfeedHelper;
        readonly CommonInterfaces.IGraphHelper m_GraphHelper;
        readonly string m_Id_Title;
        readonly ICpdService m_CpdService;

        /// <summary>
        /// The shared instance is built by the private parameterless constructor, so its injected
        /// dependencies stay null.
        /// </summary>
        public static ElectricalLoadUlConfigureModule ReferenceInstance { get; set; } = new ElectricalLoadUlConfigureModule();

        /// <summary>
        /// Chains to the private constructor, then assigns both its own fields and the inherited
        /// m_Services and m_PluginCommandFactory.
        /// </summary>
        public ElectricalLoadUlConfigureModule(ICpdServiceContainer services,
            ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl, ILoadDataProviderUl loadDataProvider, IInfeedUlHelper infeedHelper,
            CommonInterfaces.IGraphHelper graphHelper, IPluginCommandFactory pluginCommandFactory, ICpdService cpdService) : this()
        {
            m_Services = services;
            m_MainCircuitEnvironmentUl = mainCircuitEnvironmentUl;
            m_LoadDataProvider = loadDataProvider;
            m_InfeedHelper = infeedHelper;
            m_GraphHelper = graphHelper;
            m_CpdService = cpdService;
            m_PluginCommandFactory = pluginCommandFactory;
            m_Id_Title = "Configure";
        }

        private ElectricalLoadUlConfigureModule() { }

        // Create and return the content for the configuration page

        public override INotifyPropertyChanged OnShow(IReadOnlyDevice device)
        {
            // A new save command is created per call, bound to the device being shown.
            IParamterizedCpdPluginCommand saveCommand = CreateSaveCommand(device);
            ElectricalLoadUlConfigureViewModel view = new ElectricalLoadUlConfigureViewModel(device, m_Services,
                m_MainCircuitEnvironmentUl, m_LoadDataProvider, m_InfeedHelper, m_CpdService, saveCommand,m_GraphHelper);

            // Registered so the view model gets change notifications; OnHide unregisters it.
            m_Services.Backend.ChangeTracker.RegisterListener(view);

            return view;
        }

        // Get the title for the configuration page

        public override string GetTitle(CultureInfo culture)
        {
            return TextProvider.GetText(m_Id_Title, culture);
        }

        // Handle clean-up if the configuration page goes out of scope

        public override void OnHide(INotifyPropertyChanged viewModel)
        {
            // Only view models implementing IElectricalLoadConfigureViewModel are unregistered and
            // disposed; any other object is ignored.
            if (viewModel is IElectricalLoadConfigureViewModel vm)
            {
                m_Services.Backend.ChangeTracker.UnregisterListener(vm);
                vm.Dispose();
            }
        }

        // Check if the configuration page should be visible

        public override bool IsVisible(IReadOnlyDevice device)
        {
            return true;
        }

        // Helper method to create a save command

        IParamterizedCpdPluginCommand CreateSaveCommand(IReadOnlyDevice device)
        {
            // If no command factory was injected this returns null. The lambda casts its parameter
            // to IElectricalLoadUl, so any other parameter is passed on as null.
            return m_PluginCommandFactory?.CreateParametrizedCpdPluginCommand((IGraph graph, object param) =>
            {
                m_LoadDataProvider.SaveElectricalLoad(graph.GetWriter(device), (param as IElectricalLoadUl));
            }, "ElectricalLoadChanged");
        }
    }
}
