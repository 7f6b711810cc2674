/*
 * Builds the RFID form of the ident configurator on top of the shared ident configurator factory.
 * The constructor passes the product service to the base class, keeps the solution graph and
 * current device, and stores two lazily produced sequences: triggered actions and article actions.
 * CreatePages fills the root composition with six pages in a fixed sequence, and the field data
 * page is assembled option by option in this class. Triggered actions that need the surrounding
 * solution or device get them from the two stored fields, so those fields are state shared by the
 * whole action set.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.ArticleActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.ArticleActions;
using Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator
{
    internal class RfidConfiguratorFactory : CommonIdentConfiguratorFactory
    {
        /// <summary>
        /// Handed to every triggered action that takes a solution graph. It is read when
        /// TriggeredActions is enumerated, not when the constructor runs.
        /// </summary>
        private readonly ISolutionGraph _solutionGraph;
        /// <summary>
        /// The device being configured, given to the same subset of triggered actions as the
        /// solution graph.
        /// </summary>
        private readonly Device _currentDevice;

        /// <summary>
        /// The fields are assigned before the action sequences are stored. GetTriggeredActions is
        /// an iterator, though, so its body, including the reads of these fields and of
        /// ModelInitializer, runs only when the sequence is enumerated.
        /// </summary>
        public RfidConfiguratorFactory(ServiceWrapper serviceWrapper, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper.ProductService)
        {
            _solutionGraph = solutionGraph;
            _currentDevice = currentDevice;
            // Each enumeration of TriggeredActions runs the iterator again and builds new action
            // objects. Code that needs the same instances across passes must copy the sequence
            // into a list once.
            TriggeredActions = GetTriggeredActions(serviceWrapper);
            // GetArticleActions is also an iterator, so its seven article actions are likewise
            // recreated on every enumeration.
            ArticleActions = GetArticleActions(serviceWrapper);
        }

        /// <summary>
        /// Adds the six pages to root in this sequence, with the field data page last. Reordering
        /// these calls changes the sequence in which the compositions are added.
        /// </summary>
        protected override void CreatePages(IGraph model, UserSelectionConfiguratorComposition root)
        {
            CreatePropertiesPage(model, root);
            CreateTransponderAndReaderPage(model, root);
            CreateCommunicationPage(model, root);
            CreateConnectionPage(model, root);
            CreateOverviewPage(model, root);
            CreateFieldDataPage(model, root);
        }

        /// <summary>
        /// Creates a "FieldDataPage" composition under root, then registers every field data option
        /// on that composition through the helper, all with the same ModelInitializer.
        /// </summary>
        protected void CreateFieldDataPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            UserSelectionConfiguratorComposition insertedFieldDataPage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "FieldDataPage", root);

            // The two MLFB fields are plain string options without the IsInternal flag.
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "FieldDataReaderMlfb", insertedFieldDataPage, ModelInitializer);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "FieldDataTransponderMlfb", insertedFieldDataPage, ModelInitializer);
            // From SaOption through VResWrite, every option is flagged IsInternal after the helper
            // returns it. The int options here get the helper's default bounds, while the double
            // options receive explicit numeric arguments.
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SaOption", insertedFieldDataPage, ModelInitializer).IsInternal = true;
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "SgOption", insertedFieldDataPage, ModelInitializer).IsInternal = true;
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "LxOption", insertedFieldDataPage, ModelInitializer).IsInternal = true;
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "LyOption", insertedFieldDataPage, ModelInitializer).IsInternal = true;
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "BOption", insertedFieldDataPage, ModelInitializer, 0, 10000, 1, false, true).IsInternal = true;
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "NResRead", insertedFieldDataPage, ModelInitializer, 0, 10000, 4, false, true).IsInternal = true;
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "NResWrite", insertedFieldDataPage, ModelInitializer, 0, 10000, 4, false, true).IsInternal = true;
            // The velocity-related internal values use an upper argument of 1000, where the
            // preceding double options use 10000.
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "VResRead", insertedFieldDataPage, ModelInitializer, 0, 1000, 4, false, true).IsInternal = true;
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "VResWrite", insertedFieldDataPage, ModelInitializer, 0, 1000, 4, false, true).IsInternal = true;

            // This block of double options, from KRDOption through ProcessingTimeWrite, is left
            // without the IsInternal flag, unlike the block above. Only the numeric arguments
            // differ between them.
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "KRDOption", insertedFieldDataPage, ModelInitializer, 0, 10000000, 1, false, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "KWROption", insertedFieldDataPage, ModelInitializer, 0, 10000000, 1, false, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "T_ByteWROption", insertedFieldDataPage, ModelInitializer, 0, 10000000, 2, false, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "t_ByteRDOption", insertedFieldDataPage, ModelInitializer, 0, 10000000, 2, false, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "Speed", insertedFieldDataPage, ModelInitializer, 0, 1000, 2, false, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "DataVolume", insertedFieldDataPage, ModelInitializer, 0, 1000000, 0, false, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "ReadData", insertedFieldDataPage, ModelInitializer, 0, 1000000, 0, false, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "WriteData", insertedFieldDataPage, ModelInitializer, 0, 1000000, 0, false, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "ReadSpeed", insertedFieldDataPage, ModelInitializer, 0, 1000, 2, false, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "WriteSpeed", insertedFieldDataPage, ModelInitializer, 0, 1000, 2, false, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "ProcessingTimeRead", insertedFieldDataPage, ModelInitializer, 0, 10000000, 0, false, true);
            UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "ProcessingTimeWrite", insertedFieldDataPage, ModelInitializer, 0, 10000000, 0, false, true);

            // SelectedTarget is a string option without the IsInternal flag. It sits between the
            // calculated values and the two bounded int options.
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SelectedTarget", insertedFieldDataPage, ModelInitializer);
            // Named arguments bound these int options: BlockOption to 0 through 256 and
            // MemsizeOption to 0 through 32768. Both are also flagged IsInternal.
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "BlockOption", insertedFieldDataPage, ModelInitializer, maxValue: 256, minValue: 0).IsInternal = true;
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "MemsizeOption", insertedFieldDataPage, ModelInitializer, maxValue: 32768, minValue: 0).IsInternal = true;
        }

        /// <summary>
        /// Static because it reads no instance state. Of the seven actions, only HandheldArticles
        /// receives the service wrapper.
        /// </summary>
        private static IEnumerable<IArticleAction> GetArticleActions(ServiceWrapper serviceWrapper)
        {
            yield return new TransponderArticles();
            yield return new ReaderArticles();
            yield return new AntennaArticles();
            yield return new HandheldArticles(serviceWrapper);
            yield return new CommunicationModuleArticles();
            yield return new CommunicationPageCables();
            yield return new ConnectionPageArticles();
        }

        /// <summary>
        /// An instance iterator because many actions take _solutionGraph, _currentDevice and the
        /// inherited ModelInitializer. Actions are yielded in this listed sequence: properties page
        /// setup first, then transponder, reader, antenna, handheld, communication and connection
        /// actions, and field data actions last.
        /// </summary>
        private IEnumerable<ITriggeredAction> GetTriggeredActions(ServiceWrapper serviceWrapper)
        {
            yield return new InitializePropertiesPage(serviceWrapper, ModelInitializer);
            yield return new SetReaderSystems(serviceWrapper, ModelInitializer);
            yield return new TransponderAccessories(serviceWrapper, ModelInitializer);
            yield return new TransponderReaderMlfbs(serviceWrapper, ModelInitializer);
            // Actions that also receive _solutionGraph and _currentDevice share the same two
            // instances held by this factory, so every one of them sees the same solution and
            // device.
            yield return new ReaderCountVisibility(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new ReaderAccessories(serviceWrapper, ModelInitializer);
            yield return new ReaderExtensionUnits(serviceWrapper, ModelInitializer, _solutionGraph);
            yield return new AntennaMlfbs(serviceWrapper, ModelInitializer);
            yield return new AntennaCountVisibilityAndValue(serviceWrapper, ModelInitializer);
            yield return new AntennaAccessories(serviceWrapper, ModelInitializer);
            yield return new HandheldReaderHeadModules(serviceWrapper, ModelInitializer);
            yield return new HandheldAntennaMlfbs(serviceWrapper, ModelInitializer);
            yield return new HandheldAntennaCables(serviceWrapper, ModelInitializer);
            yield return new HandheldReaderAccessories(serviceWrapper, ModelInitializer);
            yield return new ShowOnlyTransponders(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new IdentTransponderDevices(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new MinMaxReadDistance(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new TransponderReaderConflicts(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new TransponderFilter(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new CommunicationPageVisibility(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new TriggeredActions.ConnectionTypes(serviceWrapper, ModelInitializer);
            yield return new ReaderCommunicationType(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new UpdateReaderConnectionType(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new NonModuleConnections(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new SetUsbAsDefaultForRf1000(serviceWrapper, ModelInitializer);
            yield return new CommunicationModuleMlfbs(serviceWrapper, ModelInitializer);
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
            yield return new RfidCommunicationDevices(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new IoLinkPorts(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new ReaderCountPerCommunicationModuleVisibility(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new ReaderCountPerCommunicationModuleValue(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new CommunicationModuleCountPerBackplaneBusVisibility(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new CommunicationModuleCountPerBackplaneBus(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new ConnectionPageVisibility(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new ConnectionCableVisibility(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new ConnectionCables(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            // SetDefaultNumericValues is the last action to take the solution graph and device.
            // Every action after it gets only the service wrapper and ModelInitializer.
            yield return new SetDefaultNumericValues(serviceWrapper, ModelInitializer, _solutionGraph, _currentDevice);
            yield return new InitializeFieldDataPage(serviceWrapper, ModelInitializer);
            yield return new ShowFieldDataPage(serviceWrapper, ModelInitializer);
            yield return new ToggleTargetOptionsVisibility(serviceWrapper, ModelInitializer);
            yield return new SetFieldDataOptionValues(serviceWrapper, ModelInitializer);
            // The two calculation actions come in opposite directions, speed to data volume and
            // data volume to speed, and are followed by ResetProcessingTime.
            yield return new CalculateDataVolumeFromGivenSpeed(serviceWrapper, ModelInitializer);
            yield return new CalculateSpeedFromGivenDataVolume(serviceWrapper, ModelInitializer);
            yield return new ResetProcessingTime(serviceWrapper, ModelInitializer);
        }

        /// <summary>
        /// Get-only auto-property, assigned only in the constructor from GetArticleActions.
        /// </summary>
        public override IEnumerable<IArticleAction> ArticleActions { get; }

        protected override string RootNodeName
        {
            // The returned name matches the "RfidConfigurator." prefix used by every key in
            // RfidConstantLists.
            get => "RfidConfigurator";
        }

        /// <summary>
        /// Get-only auto-property, assigned only in the constructor from GetTriggeredActions.
        /// </summary>
        public override IEnumerable<ITriggeredAction> TriggeredActions { get; }
    }
}
