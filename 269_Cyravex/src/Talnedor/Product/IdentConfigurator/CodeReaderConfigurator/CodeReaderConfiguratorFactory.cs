/*
 * Builds the code reader configurator: it wires the solution graph and current device into the
 * triggered actions, lists the article actions and creates the configurator pages in a set
 * sequence. The constructor hands the product service to the shared base factory, keeps the graph
 * and device, and stores both action sequences in get-only overridden properties. Both sequences
 * come from iterator methods, so no action object is built until a sequence is enumerated, and
 * each enumeration builds a fresh set of actions. The string arrays at the end hold system page
 * option keys, each starting with the same root name the factory reports.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.ArticleActions;
using Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.IdentConfigurator.Common;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.ArticleActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator
{
    internal class CodeReaderConfiguratorFactory : CommonIdentConfiguratorFactory
    {
        /// <summary>
        /// Kept only to hand to the triggered actions that need the surrounding solution; the
        /// factory reads it nowhere else.
        /// </summary>
        private readonly Cyravex.Business.SelectionTool.Model.ISolutionGraph _solutionGraph;

        /// <summary>
        /// Like the solution graph, used only as an argument to some of the triggered actions.
        /// </summary>
        private readonly Cyravex.Business.SelectionTool.Model.Device _currentDevice;

        /// <summary>
        /// Only the wrapper's ProductService reaches the base, while the whole wrapper is passed on
        /// to every triggered action; a null wrapper fails here, because ProductService is read
        /// before the body runs.
        /// </summary>
        public CodeReaderConfiguratorFactory(
            ServiceWrapper serviceWrapper,
            Cyravex.Business.SelectionTool.Model.ISolutionGraph solutionGraph,
            Cyravex.Business.SelectionTool.Model.Device currentDevice)
            : base(serviceWrapper.ProductService)
        {
            _solutionGraph = solutionGraph;
            _currentDevice = currentDevice;

            // GetTriggeredActions is an iterator, so this stores a deferred sequence:
            // ModelInitializer and the two fields are read only when the sequence is enumerated,
            // not at this point.
            TriggeredActions = GetTriggeredActions(serviceWrapper);
            ArticleActions = GetArticleActions();
        }

        /// <summary>
        /// Eight article actions; because the property holds the iterator rather than a list, each
        /// enumeration creates new instances.
        /// </summary>
        public override IEnumerable<IArticleAction> ArticleActions { get; }

        /// <summary>
        /// The option keys in CodeReaderConstantLists use this same name as their first segment.
        /// </summary>
        protected override string RootNodeName => "CodeReaderConfigurator";

        public override IEnumerable<ITriggeredAction> TriggeredActions { get; }

        /// <summary>
        /// The pages are created one after another on the same root, the system page first and the
        /// overview page last; moving a call changes the order in which the pages are created.
        /// </summary>
        protected override void CreatePages(IGraph model, UserSelectionConfiguratorComposition root)
        {
            CreateSystemPage(model, root);
            CreateCameraAndLensPage(model, root);
            CreateLightsAndFilterPage(model, root);
            CreateCommunicationPage(model, root);
            CreateConnectionPage(model, root);
            CreateAccessoryPage(model,root);
            CreateOverviewPage(model, root);
        }
        
        /// <summary>
        /// Static because none of these actions takes constructor input; each reads what it needs
        /// from the model passed to its GetArticles.
        /// </summary>
        private static IEnumerable<IArticleAction> GetArticleActions()
        {
            yield return new MobileReaderArticles();
            yield return new SoftwareArticles();
            yield return new CameraAndLensArticles();
            yield return new LightAndFilterArticles();
            yield return new CommunicationModuleArticles();
            yield return new CommunicationPageCables();
            yield return new ConnectionPageArticles();
            yield return new AccessoryArticles();
        }

        /// <summary>
        /// Yields the triggered actions in a set order: system page setup and option visibility
        /// first, then reader, lens, light and filter selection, then communication, connection and
        /// accessory actions, ending with SetDefaultNumericValues. Every action gets the service
        /// wrapper and ModelInitializer; those that also depend on other devices in the solution
        /// additionally receive the solution graph and the current device.
        /// </summary>
        private IEnumerable<ITriggeredAction> GetTriggeredActions(ServiceWrapper serviceWrapper)
        {
            yield return new InitializeSystemPage(serviceWrapper, ModelInitializer);
            yield return new MobileReaderMlfbs(serviceWrapper, ModelInitializer);
            yield return new IdentificationTypesVisibility(serviceWrapper, ModelInitializer);
            yield return new DmcOptionsVisibility(serviceWrapper, ModelInitializer);
            yield return new BarcodeOptionsVisibility(serviceWrapper, ModelInitializer);
            yield return new TextOptionsVisibility(serviceWrapper, ModelInitializer);
            yield return new CodeVerificationOptionsVisibility(serviceWrapper, ModelInitializer);
            yield return new PatternOptionsVisibility(serviceWrapper, ModelInitializer);
            yield return new MobileReaderCountVisibility(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            // The pixel per dot and minimum code point size calculations come after the system
            // option visibility actions and before the camera and lens actions.
            yield return new CalculatePixelPerDot(serviceWrapper, ModelInitializer);
            yield return new CalculateMinCodePointSize(serviceWrapper, ModelInitializer);
            yield return new CameraAndLensPageVisibility(serviceWrapper, ModelInitializer);
            yield return new StationaryReaderMlfbs(serviceWrapper, ModelInitializer);
            yield return new LensMlfbs(serviceWrapper, ModelInitializer);
            yield return new StationaryReaderCountVisibility(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new LightsAndFiltersPageVisibility(serviceWrapper, ModelInitializer);
            yield return new LightAndFilterMlfbs(serviceWrapper, ModelInitializer);
            yield return new FiltersConflicts(serviceWrapper, ModelInitializer);
            yield return new CommunicationPageVisibility(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new ConnectionTypes(serviceWrapper, ModelInitializer);
            yield return new MobileReaderCommunicationType(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new ClearCommunicationDeviceIfCommunicationTypeIsOther(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new NonModuleConnections(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new CommunicationModuleMlfbs(serviceWrapper,ModelInitializer);
            yield return new CommunicationModuleRequiredAccessories(serviceWrapper, ModelInitializer);
            yield return new CommunicationModuleAccessories(serviceWrapper, ModelInitializer);
            yield return new CommunicationModuleCountVisibility(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new CommunicationModulePowerCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new CommunicationModuleProfibusCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new CommunicationModuleSensorCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new CommunicationModuleHybridCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new SensorCables(serviceWrapper, ModelInitializer);
            yield return new CommunicationModuleCommunicationCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new CommunicationCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new PowerCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new HybridCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new ProfibusCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new NonModuleConnectionCablesVisibility(serviceWrapper, ModelInitializer);
            yield return new NonModuleConnectionCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new CommunicationPageInfoTexts(serviceWrapper, ModelInitializer);
            yield return new CodeReaderCommunicationDevices(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new HideAdditionalNetworkOptions(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new ReaderCountPerCommunicationModuleVisibility(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new ReaderCountPerCommunicationModuleValue(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new CommunicationModuleCountPerBackplaneBusVisibility(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new CommunicationModuleCountPerBackplaneBus(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new ConnectionPageVisibility(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new ConnectionCableVisibility(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new ConnectionCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new MobileReaderAccessories(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new StationaryReaderAccessories(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new AccessoryPageVisibility(serviceWrapper, ModelInitializer);
            yield return new SetDefaultNumericValues(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
        }
    }

    /// <summary>
    /// Carries no instance state, only static arrays; readonly fixes each array reference but not
    /// its elements, so writing into an array would change it for every reader.
    /// </summary>
    internal struct CodeReaderConstantLists
    {
        public static readonly string[] StationaryOrMobile = {
            "CodeReaderConfigurator.System.StationaryOrMobile.Stationary",
            "CodeReaderConfigurator.System.StationaryOrMobile.Mobile",
        };

        /// <summary>
        /// Data matrix and barcode quality each have three levels from good to bad, while text
        /// quality below has only good and bad.
        /// </summary>
        public static readonly string[] DmcQualities = {
            "CodeReaderConfigurator.System.Quality.DmcGood",
            "CodeReaderConfigurator.System.Quality.DmcMedium",
            "CodeReaderConfigurator.System.Quality.DmcBad",
        };

        public static readonly string[] BarcodeQualities = {
            "CodeReaderConfigurator.System.Quality.BarcodeGood",
            "CodeReaderConfigurator.System.Quality.BarcodeMedium",
            "CodeReaderConfigurator.System.Quality.BarcodeBad",
        };

        public static readonly string[] TextQualities = {
            "CodeReaderConfigurator.System.Quality.TextGood",
            "CodeReaderConfigurator.System.Quality.TextBad",
        };

        /// <summary>
        /// Unlike the other lists, these entries tell the kind of code apart rather than a quality
        /// level.
        /// </summary>
        public static readonly string[] VerificationQualities = {
            "CodeReaderConfigurator.System.Quality.VerificationDmc",
            "CodeReaderConfigurator.System.Quality.VerificationBarcode",
        };
    }
}
