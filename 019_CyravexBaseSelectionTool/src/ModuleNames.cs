/*
 * Defines the string identifiers of the application's modules as compile-time constants, plus one
 * iterator that lists the software-connection modules. Most values equal their constant's name
 * through nameof, so renaming a constant also renames its value. A few values are literals that
 * differ from the name, and code that compares against stored or external strings sees those
 * literals. AppModuleTypes builds its configurator list from these constants, so a value changed
 * here also changes what that list yields.
 */
using System.Collections.Generic;

namespace Cyravex.Base.SelectionTool
{
    /// <summary>
    /// Because every member is const, the values are inlined into callers at compile time and can
    /// serve as switch case labels and attribute arguments.
    /// </summary>
    public static class ModuleNames
    {
        /// <summary>
        /// nameof yields the bare identifier, so this value is "AboutLicense". Every nameof entry
        /// below follows the same rule.
        /// </summary>
        public const string AboutLicense = nameof(AboutLicense);
        public const string ArticleSelector = nameof(ArticleSelector);
        public const string ConfigurationWizard = nameof(ConfigurationWizard);
        public const string ConfigurationWizardAssistent = nameof(ConfigurationWizardAssistent);
        public const string ContainerModule = nameof(ContainerModule);
        public const string DeviceCreationWizardDialogFrame = nameof(DeviceCreationWizardDialogFrame);
        public const string DirectDeviceCreator = nameof(DirectDeviceCreator);
        public const string DeviceImportModule = nameof(DeviceImportModule);
        public const string EmptyAppModule = nameof(EmptyAppModule);
        public const string Feedback = nameof(Feedback);
        public const string HwConfigAccessoryImport = nameof(HwConfigAccessoryImport);
        public const string HwConfigMasterSelector = nameof(HwConfigMasterSelector);
        public const string HwConfigIntegrationEngineeringSystem = nameof(HwConfigIntegrationEngineeringSystem);
        public const string IdentConfigurator = nameof(IdentConfigurator);
        public const string IwlanConfigurator = nameof(IwlanConfigurator);
        public const string IpcConfigurator = nameof(IpcConfigurator);
        public const string IpcSoftwarePackages = nameof(IpcSoftwarePackages);
        public const string Limits = nameof(Limits);
        public const string LogicalNetworkConfigurator = nameof(LogicalNetworkConfigurator);
        /// <summary>
        /// This is distinct from the constant above. Its value is "LogicalNetworkConfigurator2", so
        /// an equality check against one of the two never matches the other.
        /// </summary>
        public const string LogicalNetworkConfigurator2 = nameof(LogicalNetworkConfigurator2);
        public const string MlfbConverter = nameof(MlfbConverter);
        public const string MigrationWizard = nameof(MigrationWizard);
        /// <summary>
        /// This is the first name yielded by AppModuleTypes.GetConfigurators, and that list uses
        /// the value, not the identifier.
        /// </summary>
        public const string ModularDeviceConfigurator = nameof(ModularDeviceConfigurator);
        public const string NetworkingViewer = nameof(NetworkingViewer);
        public const string NewsCenter = nameof(NewsCenter);
        public const string OrderList = nameof(OrderList);
        public const string EquipmentIdentifier = nameof(EquipmentIdentifier);
        public const string OtherDeviceConfigurator = nameof(OtherDeviceConfigurator);
        public const string PlantConfigurator = nameof(PlantConfigurator);
        public const string SitopAccessoryConfigurator = nameof(SitopAccessoryConfigurator);
        public const string PortalStartModule = nameof(PortalStartModule);
        public const string PotentialDistribution = nameof(PotentialDistribution);
        public const string PrintDialog = nameof(PrintDialog);
        public const string ProductSearch = nameof(ProductSearch);
        public const string ProjectDeviceProperties = nameof(ProjectDeviceProperties);
        public const string TstCloudTransferModule = nameof(TstCloudTransferModule);
        public const string ProjectRestorer = nameof(ProjectRestorer);
        public const string SendMailViewer = nameof(SendMailViewer);
        public const string Settings = nameof(Settings);
        public const string StartupLicense = nameof(StartupLicense);
        public const string PhysicalNetworkConfigurator = nameof(PhysicalNetworkConfigurator);
        public const string SizerConfigurator = nameof(SizerConfigurator);
        public const string ExistingDeviceSelector = nameof(ExistingDeviceSelector);
        public const string Dc24VoltConfigurator = nameof(Dc24VoltConfigurator);
        public const string Dc24TstUiConfigurator = nameof(Dc24TstUiConfigurator);
        public const string MlfbStatistic = nameof(MlfbStatistic);
        public const string HwConfigExportForeignProduct = nameof(HwConfigExportForeignProduct);
        public const string WlanDistanceCalculator = nameof(WlanDistanceCalculator);
        public const string MigrateMlfbsWizard = nameof(MigrateMlfbsWizard);
        public const string SimaticNetSoftwareConfigurator = nameof(SimaticNetSoftwareConfigurator);
        /// <summary>
        /// This is a literal with a hyphen, so the value is "Environment-Debugger". nameof could
        /// not produce it, because identifiers cannot contain a hyphen.
        /// </summary>
        public const string EnvironmentDebugger = "Environment-Debugger";
        public const string MallProductsConfigurator = nameof(MallProductsConfigurator);
        /// <summary>
        /// This is separate from MallProductsConfigurator on the line above. Only that one is
        /// yielded by the configurator list.
        /// </summary>
        public const string ProductsConfigurator = nameof(ProductsConfigurator);
        public const string PanelControlConfigurator = nameof(PanelControlConfigurator);
        public const string TelecontrolConfigurator = nameof(TelecontrolConfigurator);
        public const string RemoteNetworksConfigurator = nameof(RemoteNetworksConfigurator);
        /// <summary>
        /// Of the three constants that start with Dalrilin, only this one is in the configurator
        /// list.
        /// </summary>
        public const string DalrilinConfigurator = nameof(DalrilinConfigurator);
        public const string DalrilinInfeedConfigurator = nameof(DalrilinInfeedConfigurator);
        public const string DalrilinOverview = nameof(DalrilinOverview);
        public const string NewDevice = nameof(NewDevice);
        public const string Options = nameof(Options);
        public const string Projects = nameof(Projects);
        /// <summary>
        /// The value "ProjectView" does not match the constant's name, so searching stored strings
        /// for "ProjectSwitch" finds no module.
        /// </summary>
        public const string ProjectSwitch = "ProjectView";
        public const string RuntimeOptions = nameof(RuntimeOptions);
        public const string TiaPortalOpenness = nameof(TiaPortalOpenness);
        public const string HwConfigImport = nameof(HwConfigImport);
        public const string AutomationSoftwareConnections = nameof(AutomationSoftwareConnections);
        public const string EngineeringSoftwareConnections = nameof(EngineeringSoftwareConnections);
        public const string BraridexRemoteConnect = nameof(BraridexRemoteConnect);
        /// <summary>
        /// GetSoftwareConnectionModuleNames does not return this one, unlike the other connection
        /// constants around it.
        /// </summary>
        public const string GeneralConnections = nameof(GeneralConnections);
        public const string RuntimeSoftwareConnections = nameof(RuntimeSoftwareConnections);
        public const string FieldPg = nameof(FieldPg);
        public const string Library = nameof(Library);
        public const string GlobalSettings = nameof(GlobalSettings);
        public const string ElectricalLoadConfiguration = nameof(ElectricalLoadConfiguration);
        public const string NetworkManagementAndDiagnosticsConfigurator = nameof(NetworkManagementAndDiagnosticsConfigurator);
        public const string NetworkManagementAndDiagnosticsDirect = nameof(NetworkManagementAndDiagnosticsDirect);
        public const string Sketches = nameof(Sketches);
        public const string UserSelectionAssistant = nameof(UserSelectionAssistant);
        /// <summary>
        /// This one is in the configurator list; SidoorOverview on the next line is not.
        /// </summary>
        public const string SidoorConfigurator = nameof(SidoorConfigurator);
        public const string SidoorOverview = nameof(SidoorOverview);
        public const string EquipmentUnits = nameof(EquipmentUnits);
        public const string EquipmentLocations = nameof(EquipmentLocations);
        public const string SolutionNavigationTree = nameof(SolutionNavigationTree);
        public const string ExtensibleGroupContent = nameof(ExtensibleGroupContent);
        public const string SafetyCpuAssistant = nameof(SafetyCpuAssistant);
        public const string MotionControlCpuAssistant = nameof(MotionControlCpuAssistant);
        public const string PsuConfigurator = nameof(PsuConfigurator);
        /// <summary>
        /// The value is "DcUsvConfigurator", so configurator lists built from this constant yield
        /// that text rather than the constant's name.
        /// </summary>
        public const string DcUpsConfigurator = "DcUsvConfigurator";
        public const string SinumerikMotionControlConfigurator = nameof(SinumerikMotionControlConfigurator);
        public const string SinumerikControlPanelsConfigurator = nameof(SinumerikControlPanelsConfigurator);
        /// <summary>
        /// The letter case of the value differs from the constant's name, so a case-sensitive
        /// comparison against the identifier text fails.
        /// </summary>
        public const string SinumerikIpcConfigurator = "SinumerikIPCConfigurator";
        public const string SinumerikPanelsConfigurator = nameof(SinumerikPanelsConfigurator);
        public const string SinumerikSoftwareConfigurator = nameof(SinumerikSoftwareConfigurator);
        public const string SinumerikCncSoftwareConfigurator = nameof(SinumerikCncSoftwareConfigurator);
        public const string SinumerikOverview = nameof(SinumerikOverview);
        /// <summary>
        /// The value ends in "Configurator", though the constant's name does not.
        /// </summary>
        public const string SinumerikDocumentation = "SinumerikDocumentationConfigurator";
        public const string SinumerikPeripheryConfigurator = nameof(SinumerikPeripheryConfigurator);
        public const string ArticleList = nameof(ArticleList);
        public const string SiplusRicConfigurator = nameof(SiplusRicConfigurator);
        public const string ContentStorage = nameof(ContentStorage);
        public const string Sustainability = nameof(Sustainability);
        public const string ExportTasks = nameof(ExportTasks);
        /// <summary>
        /// This is the last constant declared and also the last name yielded by
        /// AppModuleTypes.GetConfigurators.
        /// </summary>
        public const string SemanticNetConfigurator = nameof(SemanticNetConfigurator);

        /// <summary>
        /// Iterator that yields five names in a fixed order. Each enumeration runs the body again
        /// and builds no collection.
        /// </summary>
        public static IEnumerable<string> GetSoftwareConnectionModuleNames()
        {
            yield return AutomationSoftwareConnections;
            yield return EngineeringSoftwareConnections;
            yield return RuntimeSoftwareConnections;
            yield return FieldPg;
            yield return BraridexRemoteConnect;
        }
    }
}
