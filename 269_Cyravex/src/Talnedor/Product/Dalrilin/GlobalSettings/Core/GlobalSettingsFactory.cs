/*
 * Builds the settings model for a user-selection configurator and lists the actions that go with
 * it. CreateRootGraph makes a new graph and adds a root composition. It then adds six page
 * compositions under that root: feeder, infeed and load defaults for IEC, and the same three for
 * UL. Each page method adds named string, int or double options through the shared helper and
 * hands every option the one ModelInitializer that the factory creates in its constructor. No
 * option values are set here. TriggeredActions supplies the action objects, while ArticleActions
 * supplies none.
 */
namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core
{
    using System.Collections.Generic;
    using Cyravex.Graph;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
    using Cyravex.Talnedor.Product.Dalrilin.GlobalSettings.Core.TriggeredActions;

    /// <summary>
    /// Implements the configurator factory contract. The graph layout comes from CreateRootGraph,
    /// and the behaviour comes from the two action properties.
    /// </summary>
    internal class GlobalSettingsFactory : IUserSelectionConfiguratorFactory
    {
        public GlobalSettingsFactory()
        {
            // Created once per factory, so every option added by any page shares this one
            // initializer instance.
            ModelInitializer = new ModelInitializer();
        }

        public IModelInitializer ModelInitializer { get; }

        /// <summary>
        /// Adds the IEC feeder page under the root and then thirteen options to it, in the order
        /// shown.
        /// </summary>
        private void CreateFeederDefaultsIecPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            // The helper's result is cast to the concrete composition type so options can be
            // attached under it. A result of any other type would throw InvalidCastException here.
            var page = (UserSelectionConfiguratorComposition)UserSelectionConfiguratorCompositionHelper.AddComposition(model, "FeederDefaultsIec", root);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "StartType", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ProtectionType", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "OverloadProtection", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CoordinationType", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "TripClass", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ControlCircuitVoltageType", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ControlCircuitVoltage", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ConnectionType", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "InstallationAltitude", page, ModelInitializer, true);
            // The only numeric option on this page. It passes 10 and 60, while the UL feeder page
            // passes 10 and 40 for the same option name.
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "TemperatureInside", page, ModelInitializer, 10, 60, true);
            // Added as a string option on this IEC page. The UL pages add NoOfLoadsInDuct as an
            // int option with 1 and 65535 instead.
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "NoOfLoadsInDuct", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "InstallationMethod", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CableType", page, ModelInitializer, true);
        }

        /// <summary>
        /// Adds the IEC load page. InstallationMethod and CableType reuse the option names from the
        /// IEC feeder page, but here they are attached to this page's own composition.
        /// </summary>
        private void CreateLoadDefaultsIecPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            var page = (UserSelectionConfiguratorComposition)UserSelectionConfiguratorCompositionHelper.AddComposition(model, "LoadDefaultsIec", root);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "UtilizationCategory", page, ModelInitializer, true);
            // CableLength receives the same arguments, 4 and 65535, on both the IEC and the UL
            // load pages.
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "CableLength", page, ModelInitializer, 4, 65535, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "MinimumCrossSection", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "TemperatureOutside", page, ModelInitializer, 10, 60, true);
            // Named LoadNoOfLoadsInDuct here, unlike the NoOfLoadsInDuct name used on the IEC
            // feeder page and on both UL pages.
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "LoadNoOfLoadsInDuct", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "InstallationMethod", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CableType", page, ModelInitializer, true);
        }

        /// <summary>
        /// Adds the IEC infeed page with three string options and one double option.
        /// </summary>
        private void CreateInfeedDefaultsIecPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            var page = (UserSelectionConfiguratorComposition)UserSelectionConfiguratorCompositionHelper.AddComposition(model, "InfeedDefaultsIec", root);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SystemConfiguration", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "NominalVoltage", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Frequency", page, ModelInitializer, true);
            // The IEC rating passes 1, 150 and 1. The UL infeed page passes 1, 100 and 1 for the
            // same option name.
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "MaximumShortCircuitRating", page, ModelInitializer, 1, 150, 1, true, true);
        }

        /// <summary>
        /// Adds the UL feeder page. Compared with the IEC feeder page, it has ConstructionType
        /// instead of ProtectionType, and MaximumTerminalTemperature instead of TripClass,
        /// InstallationMethod and CableType.
        /// </summary>
        private void CreateFeederDefaultsUlPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            var page = (UserSelectionConfiguratorComposition)UserSelectionConfiguratorCompositionHelper.AddComposition(model, "FeederDefaultsUl", root);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "StartType", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ConstructionType", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "OverloadProtection", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CoordinationType", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ControlCircuitVoltageType", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ControlCircuitVoltage", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ConnectionType", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "InstallationAltitude", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "TemperatureInside", page, ModelInitializer, 10, 40, true);
            // An int option here, whereas the IEC feeder page adds the same name as a string
            // option.
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "NoOfLoadsInDuct", page, ModelInitializer, 1, 65535, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "MaximumTerminalTemperature", page, ModelInitializer, true);
        }

        /// <summary>
        /// Adds the UL load page. It has no UtilizationCategory, InstallationMethod or CableType
        /// option, but it adds MaximumTerminalTemperature.
        /// </summary>
        private void CreateLoadDefaultsUlPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            var page = (UserSelectionConfiguratorComposition)UserSelectionConfiguratorCompositionHelper.AddComposition(model, "LoadDefaultsUl", root);

            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "CableLength", page, ModelInitializer, 4, 65535, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "MinimumCrossSection", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "TemperatureOutside", page, ModelInitializer, 10, 60, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "NoOfLoadsInDuct", page, ModelInitializer, 1, 65535, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "MaximumTerminalTemperature", page, ModelInitializer, true);
        }

        /// <summary>
        /// Adds the UL infeed page with the same four option names as the IEC infeed page. Only the
        /// rating's second number differs.
        /// </summary>
        private void CreateInfeedDefaultsUlPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            var page = (UserSelectionConfiguratorComposition)UserSelectionConfiguratorCompositionHelper.AddComposition(model, "InfeedDefaultsUl", root);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SystemConfiguration", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "NominalVoltage", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Frequency", page, ModelInitializer, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "MaximumShortCircuitRating", page, ModelInitializer, 1, 100, 1, true, true);
        }

        public IEnumerable<IArticleAction> ArticleActions
        {
            get
            {
                // Yields nothing, so callers get an empty sequence rather than null.
                yield break;
            }
        }

        /// <summary>
        /// Every enumeration of this sequence creates a fresh instance of each of the thirteen
        /// actions. None of them is cached on the factory.
        /// </summary>
        public IEnumerable<ITriggeredAction> TriggeredActions
        {
            get
            {
                // The six Initialize actions are yielded before the seven Set actions.
                yield return new InitializeInfeedDefaultsIec();
                yield return new InitializeInfeedDefaultsUl();
                yield return new InitializeFeederDefaultsIec();
                yield return new InitializeFeederDefaultsUl();
                yield return new InitializeLoadDefaultsIec();
                yield return new InitializeLoadDefaultsUl();
                yield return new SetDefaultValues3();
                yield return new SetPossibleControlCircuitVoltagesIec();
                yield return new SetPossibleControlCircuitVoltagesUl();
                yield return new SetPossibleOverloadProtectionsIec();
                yield return new SetDefaultNominalVoltageUl();
                yield return new SetInfeedNominalVoltageUl();
                yield return new SetFeederOverloadProtectionUl();
            }
        }

        /// <summary>
        /// Returns a new graph on every call. The factory keeps no reference to it.
        /// </summary>
        public IGraph CreateRootGraph()
        {
            var graph = new GraphFactory().CreateGraph();
            // Set before the root and the pages are added, so it is already on while they are
            // built.
            graph.RaiseAggregatesObjectChanged = true;

            // The pages are added in the order feeder, infeed, load, first for IEC and then for
            // UL. All of them are direct children of this root.
            var root = UserSelectionConfiguratorCompositionHelper.AddRoot(graph, "MainCircuitConfigurator");
            CreateFeederDefaultsIecPage(graph, root);
            CreateInfeedDefaultsIecPage(graph, root);
            CreateLoadDefaultsIecPage(graph, root);
            CreateFeederDefaultsUlPage(graph, root);
            CreateInfeedDefaultsUlPage(graph, root);
            CreateLoadDefaultsUlPage(graph, root);
            return graph;
        }
    }
}
