/*
 * Builds the option graph that a user-selection configurator for identification products works on.
 * CreateRootGraph makes a fresh graph, adds a root node named by the subclass and then hands
 * control to the subclass's CreatePages. CreatePages picks which of the protected Create*Page
 * methods to call. Each page method adds a named composition under the root and fills it with
 * string, bool, int, double and list options through UserSelectionConfiguratorCompositionHelper.
 * Every option call passes the one ModelInitializer built in the constructor from the product
 * service, so all graphs from one factory instance share it. Subclasses also supply the article
 * and triggered actions.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common
{
    /// <summary>
    /// Subclasses must supply RootNodeName, CreatePages, ArticleActions and TriggeredActions; the
    /// page-building methods here are only shared building blocks.
    /// </summary>
    internal abstract class CommonIdentConfiguratorFactory : IUserSelectionConfiguratorFactory
    {
        /// <summary>
        /// The initializer is created once per factory instance, before any graph is built, so it
        /// already exists when CreateRootGraph reaches the page methods.
        /// </summary>
        protected CommonIdentConfiguratorFactory(IProductService productService)
        {
            ModelInitializer = new CommonModelInitializer(productService);
        }

        #region Properties

        /// <summary>
        /// Left to each subclass; nothing in this class reads it.
        /// </summary>
        public abstract IEnumerable<IArticleAction> ArticleActions { get; }

        /// <summary>
        /// Get-only and assigned only in the constructor, so every helper call in every page method
        /// receives the same initializer object for the factory's whole lifetime.
        /// </summary>
        public IModelInitializer ModelInitializer { get; }

        /// <summary>
        /// Read by CreateRootGraph to name the root composition, before CreatePages runs.
        /// </summary>
        protected abstract string RootNodeName { get; }

        /// <summary>
        /// Left to each subclass; nothing in this class reads it.
        /// </summary>
        public abstract IEnumerable<ITriggeredAction> TriggeredActions { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Adds its options straight into the given page rather than into a sub-composition, so
        /// they sit beside the transponder and reader options that CreateTransponderAndReaderPage
        /// adds to the same page.
        /// </summary>
        private void AddAntennaOptions(IGraph model, UserSelectionConfiguratorComposition page)
        {
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AntennaMlfb", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "OptionalAntennaMlfb", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AntennaCable", page, ModelInitializer);
            // AntennaCount gets the same 0 and 10000 arguments as ReaderCount and CodeReaderCount.
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "AntennaCount", page, ModelInitializer, 0, 10000);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "AntennaAccessoryRows", page, ModelInitializer);
        }

        /// <summary>
        /// Each call creates its own composition named groupName under the page and fills it with
        /// the same fixed set of option names. The same names, such as UsePreassembledCable,
        /// therefore occur once per group and are told apart only by their parent group. It is
        /// protected so subclasses can add further cable groups of their own.
        /// </summary>
        protected void AddCableChooserGroup(
            IGraph model, UserSelectionConfiguratorComposition page, string groupName)
        {
            // All options below go into this new group node, not into the page passed in.
            UserSelectionConfiguratorComposition parentNode = UserSelectionConfiguratorCompositionHelper
                .AddComposition(model, groupName, page);

            // Cable Settings
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "UsePreassembledCable", parentNode, ModelInitializer);
            // The helper's return value is kept only here, so the option can be flagged.
            var strNode = UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "PlugToolTip", parentNode, ModelInitializer);
            // PlugToolTip is the only option in this class marked as internal; every other option
            // is left with the helper's default.
            strNode.IsInternal = true;
            UserSelectionConfiguratorCompositionHelper.AddList(model, "OrderedPlugRows", parentNode, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "UnassembledCables", parentNode, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "PreassembledCables", parentNode, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ExtensionCables", parentNode, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AdaptingCables", parentNode, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "CableAccessorys", parentNode, ModelInitializer);

            // Foreign Cable Settings
            UserSelectionConfiguratorCompositionHelper.AddList(model, "ForeignPlugRows", parentNode, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "ForeignUnassembledCableRows", parentNode, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "ForeignPreassembledCableRows", parentNode, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "ForeignExtensionCableRows", parentNode, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "ForeignCableAccessoryRows", parentNode, ModelInitializer);

            // Cable Chooser Texts
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CableChooserInformation", parentNode, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "NoCablesText", parentNode, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "NoCablesInformation", parentNode, ModelInitializer);
        }

        /// <summary>
        /// Called only from CreateTransponderAndReaderPage, and like the other private Add* helpers
        /// it writes into the page itself.
        /// </summary>
        private void AddHandheldOptions(IGraph model, UserSelectionConfiguratorComposition page)
        {
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "EnableHandheldReader", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "HandheldReaderHeadModulesRows", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "HandheldAntennaMlfb", page, ModelInitializer);
            // Unlike the other names ending in Rows in this class, this one is registered with
            // AddOptionString rather than AddList. Any code that reads it must treat it as a
            // string option.
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "HandheldAntennaCableRows", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "HandheldReaderAccessoryRows", page, ModelInitializer);
        }

        /// <summary>
        /// The three distance ints all take the same 0 and 999999 pair. MinReadDistanceConflict is
        /// a string option kept beside them on the same page.
        /// </summary>
        private void AddReadDistanceOptions(IGraph model, UserSelectionConfiguratorComposition page)
        {
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "MinReadDistanceMillimeter", page, ModelInitializer, 0, 999999);
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "MaxReadDistanceMillimeter", page, ModelInitializer, 0, 999999);
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "MaxReadDistanceMeter", page, ModelInitializer, 0, 999999);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "MinReadDistanceConflict", page, ModelInitializer);
        }

        private void AddReaderOptions(IGraph model, UserSelectionConfiguratorComposition page)
        {
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ReaderMlfb", page, ModelInitializer);
            // ReaderCount takes 0 and 10000, the same pair as the other device counts except
            // TransponderCount.
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "ReaderCount", page, ModelInitializer, 0, 10000);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "ReaderAccessoryRows", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ExtensionUnit", page, ModelInitializer);
        }

        /// <summary>
        /// TransponderCount is the one count given 10000000 as its upper argument, one thousand
        /// times the 10000 used for reader, antenna and code reader counts.
        /// </summary>
        private void AddTransponderOptions(IGraph model, UserSelectionConfiguratorComposition page)
        {
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "TransponderMlfb", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "IdentTransponderDevice", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "TransponderCount", page, ModelInitializer, 0, 10000000);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "TransponderAccessoryRows", page, ModelInitializer);
        }

        /// <summary>
        /// Creates the AccessoryPage composition under root. It holds only plain lists and string
        /// options and no cable chooser groups.
        /// </summary>
        protected void CreateAccessoryPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            UserSelectionConfiguratorComposition page = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "AccessoryPage", root);

            // AccessoryPage
            UserSelectionConfiguratorCompositionHelper.AddList(model, "CableRows", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "PowerSupplyRows", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "MountingRows", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "WebInterfaceCableRows", page, ModelInitializer);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "LensCover", page, ModelInitializer);
            // The conflict entry is a string option kept on the same page as the lens cover
            // options.
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "FiltersLensCoverConflict", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "LensCoverExtender", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "LensAccessoryRows", page, ModelInitializer);

            UserSelectionConfiguratorCompositionHelper.AddList(model, "DiDoCableRows", page, ModelInitializer);

            UserSelectionConfiguratorCompositionHelper.AddList(model, "GeneralAccessoryRows", page, ModelInitializer);
        }

        /// <summary>
        /// The page is named CameraAndLensPage. Its two double options both take the arguments 0,
        /// 1000 and 1, unlike the 0.1, 5 and 1 used for code point sizes on the system page.
        /// </summary>
        protected void CreateCameraAndLensPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            UserSelectionConfiguratorComposition page = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "CameraAndLensPage", root);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CodeReaderMlfb", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "CodeReaderCount", page, ModelInitializer, 0, 10000);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "LensMlfb", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "SpecialLensAccessoryRows", page, ModelInitializer);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SelectedDataPoint", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "PixelPerDot", page, ModelInitializer, 0, 1000, 1);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "MinCodePointSize", page, ModelInitializer, 0, 1000, 1);
        }

        /// <summary>
        /// Adds the communication options to the page first. It then adds six cable chooser groups,
        /// each a separate composition under this page with the identical option set from
        /// AddCableChooserGroup.
        /// </summary>
        protected void CreateCommunicationPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            UserSelectionConfiguratorComposition page = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "CommunicationPage", root);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ConnectionType", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "NonModuleConnection", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CommunicationModuleMlfb", page, ModelInitializer);
            // CommunicationModuleCount takes 0 and 100, a much smaller pair than the 0 and 10000
            // given to the two per-module and per-bus counts that follow.
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "CommunicationModuleCount", page, ModelInitializer, 0, 100);
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "ReaderCountPerCommunicationModule", page, ModelInitializer, 0, 10000);
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "CommunicationModuleCountPerBackplaneBus", page, ModelInitializer, 0, 10000);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ConnectionBlockMlfb", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "FrontConnectorMlfb", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "CommunicationModuleAccessoryRows", page, ModelInitializer);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "InfoTexts", page, ModelInitializer);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "IdentCommunicationDevice", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "IoLinkPort", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ReaderCommunicationType", page, ModelInitializer);

            // Cables
            AddCableChooserGroup(model, page, "CommunicationCableGroup");

            // Profibus Cables
            AddCableChooserGroup(model, page, "ProfibusCableGroup");

            // Power Cables
            AddCableChooserGroup(model, page, "PowerCableGroup");

            // HybridCables
            AddCableChooserGroup(model, page, "HybridCableGroup");

            // Sensor Cables
            AddCableChooserGroup(model, page, "SensorCableGroup");

            // NonModule Cables
            AddCableChooserGroup(model, page, "NonModuleCableGroup");
        }

        /// <summary>
        /// Holds no options of its own; its only content is one cable chooser group named
        /// ConnectionCableGroup.
        /// </summary>
        protected void CreateConnectionPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            UserSelectionConfiguratorComposition page = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "ConnectionPage", root);

            // Cables
            AddCableChooserGroup(model, page, "ConnectionCableGroup");
        }

        /// <summary>
        /// The composition is named LightsAndFiltersPage, with a plural that the method name lacks.
        /// The graph node is known by the string, so code that looks up the page must use that
        /// exact spelling.
        /// </summary>
        protected void CreateLightsAndFilterPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            UserSelectionConfiguratorComposition page = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "LightsAndFiltersPage", root);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "InternalLights", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ExternalLights", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ExternalLightsCables", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ExternalLightsHolder", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Filter", page, ModelInitializer);
            // Option names are passed as string literals exactly as written, so this key must
            // match wherever the option is read.
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "FilteLightsConflict", page, ModelInitializer);
        }

        /// <summary>
        /// Static because it adds no options and so needs no ModelInitializer. It adds an empty
        /// OverviewPage composition and discards the returned node.
        /// </summary>
        protected static void CreateOverviewPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            UserSelectionConfiguratorCompositionHelper.AddComposition(model, "OverviewPage", root);
        }

        /// <summary>
        /// Mixes int options (0 and 999999), string options and three bool flags on one page; no
        /// sub-compositions are created.
        /// </summary>
        protected void CreatePropertiesPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            UserSelectionConfiguratorComposition page = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "PropertiesPage", root);

            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "ReadDistance", page, ModelInitializer, 0, 999999);
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "TransponderMemory", page, ModelInitializer, 0, 999999);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "TransponderSize", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "TransponderTemperature", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "MultitagMode", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "ExplosionZone", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "ReaderExplosionZone", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "System", page, ModelInitializer);
        }

        /// <summary>
        /// Every call builds a completely new graph, so the graphs it returns share no nodes. Only
        /// the ModelInitializer is common to them. The aggregate-change flag is set before any node
        /// is added, so it is already on while the root and pages are being built. For example, a
        /// subclass whose CreatePages calls only CreateOverviewPage ends up with a graph holding
        /// the root plus one empty OverviewPage composition.
        /// </summary>
        public IGraph CreateRootGraph()
        {
            IGraph model = new GraphFactory().CreateGraph();
            model.RaiseAggregatesObjectChanged = true;
            // The root is created before CreatePages, because every page method needs it as its
            // parent.
            UserSelectionConfiguratorComposition root = UserSelectionConfiguratorCompositionHelper.AddRoot(model, RootNodeName);

            CreatePages(model, root);

            return model;
        }

        /// <summary>
        /// The subclass decides which pages exist by choosing which Create*Page methods it calls
        /// here. A page method that is never called leaves its options out of the graph entirely.
        /// </summary>
        protected abstract void CreatePages(
            IGraph model, UserSelectionConfiguratorComposition root);

        /// <summary>
        /// Holds the code reading options of the SystemPage: stationary or mobile choice, code
        /// reader part and count, the five Identify* flags, then size, quality and software
        /// settings for each kind of identification.
        /// </summary>
        protected void CreateSystemPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            UserSelectionConfiguratorComposition page = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "SystemPage", root);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "StationaryOrMobile", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "MobileCodeReaderMlfb", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "MobileCodeReaderCount", page, ModelInitializer, 0, 10000);

            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "IdentifyDmc", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "IdentifyBarcode", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "IdentifyText", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "IdentifyCode", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "IdentifyPattern", page, ModelInitializer);

            // The code point size for DMC, the barcode line size and the verification code point
            // size all take 0.1, 5 and 1. These are the only options in this class whose first
            // numeric argument is not a whole number.
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "CodePointSizeDmc", page, ModelInitializer, 0.1, 5, 1);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CodeQualityDmc", page, ModelInitializer);

            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "BarcodeLineSize", page, ModelInitializer, 0.1, 5, 1);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CodeQualityBarcode", page, ModelInitializer);

            // TextSize is the only int option here whose lower argument is 1 rather than 0, with
            // 30 as its upper argument.
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "TextSize", page, ModelInitializer, 1, 30);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "SpecialText", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CodeQualityText", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "SoftwareTextRows", page, ModelInitializer);

            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "CodePointSizeVerification", page, ModelInitializer, 0.1, 5, 1);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CodeQualityVerification", page, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "SoftwareVerificationRows", page, ModelInitializer);

            // Pattern matching uses 0, 200 and 1, a wider pair than the other size options on this
            // page.
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "MinStructureSizePatternMatching", page, ModelInitializer, 0, 200, 1);
            UserSelectionConfiguratorCompositionHelper.AddList(model, "SoftwarePatternRows", page, ModelInitializer);
        }

        /// <summary>
        /// Creates a single TransponderAndReaderPage composition and runs the five private helpers
        /// against it in turn. Their options all land flat in this one page, in call order:
        /// transponder, reader, antenna, read distance, then handheld.
        /// </summary>
        protected void CreateTransponderAndReaderPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            UserSelectionConfiguratorComposition page = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "TransponderAndReaderPage", root);
            AddTransponderOptions(model, page);
            AddReaderOptions(model, page);
            AddAntennaOptions(model, page);
            AddReadDistanceOptions(model, page);
            AddHandheldOptions(model, page);
        }

        #endregion
    }
}
