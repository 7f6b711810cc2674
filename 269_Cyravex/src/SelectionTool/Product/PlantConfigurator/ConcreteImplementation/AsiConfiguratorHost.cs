using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Core;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation
{
    /// <summary>
    /// Host implementation for ASI system configurator. Used to enrich ASI System configurator with project specific data and associate
    /// the respective ASI composition page with a target project
    /// </summary>
    public class AsiConfiguratorHost : IAsiConfiguratorHost
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AsiConfiguratorHost"/> class.
        /// </summary>
        public AsiConfiguratorHost(CompositionToProjectMapping compositionToProjectMapping)
        {
            CompositionToProjectMapping = compositionToProjectMapping;
        }

        /// <summary>
        /// Collection of key words indicating that the network master should be created when the selection with the given key has changed.
        /// </summary>
        public IEnumerable<string> AsiMasterTriggers
        {
            get
            {
                // A change of the connected unit or of the communication choice makes the master
                // be created again.
                yield return "AsiUnitToConnectTo";
                yield return "Communication";
            }
        }

        public CompositionToProjectMapping CompositionToProjectMapping { get; private set; }

        /// <summary>
        /// Collection of key words indicating that the ASI units section should be created when one of the selection with the given key has changed.
        /// </summary>
        public IEnumerable<string> GetAsiSystemCompositionListTriggers
        {
            get { yield return "AsiUnits"; }
        }

        /// <summary>
        /// Determines network masters which are not created by the ASI2 network itself
        /// </summary>
        /// <param name="deviceType">Device to evaluate</param>
        /// <returns>True if the device type denotes a master which needs additional control from the IP;
        /// e.g. normal S7-300 or S5 masters</returns>
        public bool IsAsiMasterIntegrated(string deviceType)
        {
            // A missing type counts as integrated, so a master is required unless the type is
            // exactly NetworkTransitions.
            if (string.IsNullOrEmpty(deviceType))
            {
                return true;
            }
            return deviceType != "NetworkTransitions";
        }

        /// <summary>
        /// The root name to use in the SelectionTool. Is used to nest the hierarchy of devices as seen from the Selection Tool perspective.
        /// </summary>
        public string RootName
        {
            get { return "PlantConfiguration"; }
        }

        /// <summary>
        /// Gets the asi system compositions.
        /// </summary>
        /// <param name="model">The graph to evaluate.</param>
        /// <returns>A collection of ASI system compositions. </returns>
        public IEnumerable<UserSelectionConfiguratorComposition> GetAsiSystemCompositions(IGraph model)
        {
            return StructureHelper.GetAllAsiUnits(model);
        }

        /// <summary>
        /// Assumes the solution has at least one project; First throws on an empty list.
        /// </summary>
        private static Project GetDefaultProject(ISolutionGraph targetGraph)
        {
            var solution = targetGraph.GetSolution();
            var defaultProject = targetGraph.GetProjects(solution).First();
            return defaultProject;
        }

        /// <summary>
        /// Gets the device type selected for the elements's master.
        /// </summary>
        /// <param name="model">The graph to evaluate.</param>
        /// <param name="composition">The ASI composition.</param>
        public string GetDeviceTypeForAsiMaster(IGraph model, UserSelectionConfiguratorComposition composition)
        {
            // Order matters: central modules are checked first and use the control device's master
            // type; only list elements are then resolved by their page.
            var unitToConnectToOption = StructureHelper.GetAsiCompositionToConnectToOption(model, composition);
            var connectedComposition = UnitConnectionHelper.GetSelectedCompositionToConnectTo(model, unitToConnectToOption);

            if (null == connectedComposition)
            {
                return null;
            }

            // Compositions that are neither central modules nor list elements yield null.
            var connectedUserSelectionConfiguratorComposition = connectedComposition as UserSelectionConfiguratorComposition;

            if (null != connectedUserSelectionConfiguratorComposition && connectedUserSelectionConfiguratorComposition.Name == "CentralModules")
            {
                return StructureHelper.GetSelectedAsiMasterTypeForControlDeviceType(model);
            }

            var unitToConnectTo = connectedComposition as UserSelectionConfiguratorListElement;

            if (null == unitToConnectTo)
            {
                return null;
            }

            var page = StructureHelper.GetPageOfUnit(model, unitToConnectTo);

            // Inside and outside pages map to their own periphery master types; any other page
            // gives null.
            if (page.Name == "DecentralModules")
            {
                return StructureHelper.GetSelectedPeripheryInsideAsiDeviceType(model);
            }

            return page.Name == "DecentralModulesOutside"
                ? StructureHelper.GetSelectedPeripheryOutsideAsiDeviceType(model)
                : null;
        }

        /// <summary>
        /// Searches all devices of the given type in the target project, through their unplugged
        /// racks and plugged modules, and returns the first module with the requested article
        /// number that still has an unused AS-interface; null if none.
        /// </summary>
        public Module GetExistingAsiMaster(ISolutionGraph targetGraph, Project target, string deviceType, string masterMlfb)
        {
            return ProjectHelper.GetDevices(targetGraph, target, false)
                .Where(d => d.DeviceTypeId == deviceType)
                .SelectMany(device => device.GetArticlesUnplugged<Rack>(targetGraph))
                .SelectMany(rack => rack.GetPluggedModules(targetGraph))
                .FirstOrDefault(module => module.Mlfb == masterMlfb && HasFreeAsiNetworkInterface(targetGraph, module));
        }

        /// <summary>
        /// Determines if the module provides a free AS interface
        /// </summary>
        /// <param name="targetGraph">Receivers graph</param>
        /// <param name="module">The module to check for</param>
        /// <returns>True if module is free, false otherwise</returns>
        private static bool HasFreeAsiNetworkInterface(ISolutionGraph targetGraph, Module module)
        {
            // An interface counts as free only when no network is attached; modules without an
            // AS-interface are never returned.
            return module.GetNetworkInterfaces(targetGraph)
                .Where(ni => ni.NetworkType == "AsInterface")
                .Any(ni => targetGraph.GetNetwork(ni) == null);
        }

        /// <summary>
        /// Gets the type of the network.
        /// </summary>
        /// <param name="model">The graph.</param>
        /// <returns>The AS network.</returns>
        public string GetNetworkType(IGraph model)
        {
            return StructureHelper.GetSelectedNetworkType(model);
        }

        /// <summary>
        /// Falls back to the default project both when nothing is connected and when the connected
        /// composition has no mapped project, so a project is always returned while the solution
        /// has one.
        /// </summary>
        public Project GetTargetProject(IGraph model, UserSelectionConfiguratorComposition composition, ISolutionGraph targetGraph)
        {
            var unitToConnectToOption = StructureHelper.GetAsiCompositionToConnectToOption(model, composition);
            var compositionToConnectTo =
                UnitConnectionHelper.GetSelectedCompositionToConnectTo(model, unitToConnectToOption);
            if (null == compositionToConnectTo)
            {
                return GetDefaultProject(targetGraph);
            }

            // The host interface names no copy, so the first copy of the connected unit is taken.
            var project = CompositionToProjectMapping.GetProject(compositionToConnectTo, 0);

            if (null != project)
            {
                return project;
            }

            return GetDefaultProject(targetGraph);
        }

        /// <summary>
        /// Gets the value indicating if the failsafe master is allowed to be created.
        /// </summary>
        /// <param name="model">The graph to evaluate.</param>
        /// <returns>True if the failsafe master is allowed to be created, false otherwise.</returns>
        public bool IsFailsafeMasterAllowed(IGraph model)
        {
            return StructureHelper.IsFailsafeSelected(model);
        }
    }
}
