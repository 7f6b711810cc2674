/*
 * Gathers the arrangement inputs for one DC link by picking a path from the link's axis drive type
 * and turning each component into an ArrangementItemInput through ArrangementItemInputBuilder.
 * Single-axis links yield one frequency converter item per axis. Multi-axis links combine motor,
 * line, clearance, braking, control supply and capacitor module items. Terminal adapter positions
 * come from the link's terminal adapter map keyed by component id. Config providers, control
 * supply data and control electronics labels come from the injected factories and the project. It
 * also assembles per-link converter, line module, braking and culture data and the link's maximum
 * arrangement dimensions.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.Helpers;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using DcLink = Shared.DCLink.Infrastructure.Adapter.Interfaces.IReadOnlyDCLink;

namespace Desktop.DCLink.Infrastructure.Factories
{
    public sealed class ArrangementInputCollector : IArrangementInputCollector
    {
        /// <summary>
        /// Project used both to build motor module inputs and to search control electronics groups
        /// for the line module label.
        /// </summary>
        private readonly IProject _project;
        private readonly IConverterForDcLinkFactory _converterDataForDcLinkFactory;
        private readonly ILineModuleDataFactory _lineModuleDataFactory;
        private readonly IBrakingModuleDataFactory _brakingModuleDataFactory;
        private readonly ISizerGlobalization _globalization;
        /// <summary>
        /// Creates the data provider input for each control supply module from the DC link id and
        /// the module id.
        /// </summary>
        private readonly ICsmDataProviderInputFactory _csmDataProviderInputFactory;

        public ArrangementInputCollector(IProject project,
                                         IConverterForDcLinkFactory converterDataForDcLinkFactory,
                                         ILineModuleDataFactory lineModuleDataFactory,
                                         IBrakingModuleDataFactory brakingModuleDataFactory,
                                         ISizerGlobalization globalization,
                                         ICsmDataProviderInputFactory csmDataProviderInputFactory)
        {
            _project = project;
            _converterDataForDcLinkFactory = converterDataForDcLinkFactory;
            _lineModuleDataFactory = lineModuleDataFactory;
            _brakingModuleDataFactory = brakingModuleDataFactory;
            _globalization = globalization;
            _csmDataProviderInputFactory = csmDataProviderInputFactory;
        }

        /// <summary>
        /// Returns an empty sequence when the link is null, has no drive type, or has a drive type
        /// other than the three handled; SingleAxis and CoupledSingleAxis share the frequency
        /// converter path.
        /// </summary>
        public IEnumerable<ArrangementItemInput> GetItemInputs(DcLink? dcLink)
        {
            var dcLinkType = dcLink?.GetDCLinkType();

            if (dcLinkType != null)
            {
                switch (dcLinkType.Value)
                {
                    case Shared.Common.DomainModel.Commons.Enums.AxisDriveType.SingleAxis:
                    case Shared.Common.DomainModel.Commons.Enums.AxisDriveType.CoupledSingleAxis:
                        return GetFrequencyConverterInputs(dcLink);
                    case Shared.Common.DomainModel.Commons.Enums.AxisDriveType.MultiAxis:
                        return GetMultiAxisItemInputs(dcLink);
                }
            }

            return [];
        }

        /// <summary>
        /// The Concat order fixes the item order as motor, line, clearance, braking, control
        /// supply, then capacitor modules, whatever order the variables are built in. The helper
        /// methods are iterators, so their link queries run only when the result is enumerated, and
        /// again on each enumeration.
        /// </summary>
        private IEnumerable<ArrangementItemInput> GetMultiAxisItemInputs(DcLink dcLink)
        {
            var clearances = GetClearanceInputs(dcLink);
            var brakingModules = GetBrakingModuleInputs(dcLink);
            var lineModules = GetLineModuleInputs(dcLink);
            var motorModules = new MotorModuleInputCollector(_project, dcLink).GetMotorModuleInputs();
            var csms = GetCsmInputs(dcLink);
            var capacitors = GetCapacitorModuleInputs(dcLink);
            return motorModules.Concat(lineModules).Concat(clearances).Concat(brakingModules).Concat(csms).Concat(capacitors);
        }

        /// <summary>
        /// Converter and line module data are looked up by the link id, while braking module data
        /// and the current culture are not tied to it; a null factory gives null for its part.
        /// </summary>
        public DataForDcLink GetDataForDcLink(string dcLinkId)
        {
            var converterData = _converterDataForDcLinkFactory.GetConverterDataConnectedToDcLink(dcLinkId);
            var lineModuleData = _lineModuleDataFactory?.GetLineModuleDataConnectedToDcLink(dcLinkId);
            var brakingModuleData = _brakingModuleDataFactory?.GetBrakingModuleData();
            var culture = _globalization?.GetCurrentCulture();

            return new DataForDcLink(converterData, lineModuleData, brakingModuleData, culture);
        }

        /// <summary>
        /// A null link yields a default ProductDimensions; otherwise the link's maximum arrangement
        /// width, height and depth are passed in that order.
        /// </summary>
        public Shared.Common.DomainModel.Commons.ProductDimensions GetLimits(DcLink? dcLink)
        {
            if (dcLink == null)
            {
                return new Shared.Common.DomainModel.Commons.ProductDimensions();
            }

            var width = dcLink.GetArrangementMaxWidth();
            var height = dcLink.GetArrangementMaxHeight();
            var depth = dcLink.GetArrangementMaxDepth();

            return new(width, height, depth);
        }

        /// <summary>
        /// Yields one FrequencyConverter item per axis, keyed and named by the axis. The terminal
        /// adapter map is read by indexer, so each axis id is expected to have an entry.
        /// </summary>
        private IEnumerable<ArrangementItemInput> GetFrequencyConverterInputs(DcLink dcLink)
        {
            var converters = dcLink.GetAxes();

            var terminalAdapters = dcLink.GetTerminalAdapters();

            // The frequency converter item is built from the converter data of its id (241's
            // ArrangementItemFactory); the terminal adapters hold positions only.
            Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis[] axes = [.. converters];
            for (var i = 0; i < axes.Length; i++)
            {
                var axis = axes[i];
                yield return new ArrangementItemInputBuilder()
                            .WithMainType(ArrangementItemType.FrequencyConverter)
                            .WithId(axis.Id)
                            .WithName(axis.Name)
                            .WithTerminalAdapterPosition(terminalAdapters[axis.Id])
                            .Build();
            }
        }

        /// <summary>
        /// Each line module becomes one item carrying its base type order number, the label of its
        /// connected control electronics, a config item provider from the line module factory, the
        /// axis ids selected in its persisted combi assignment slots and its primary article
        /// container ids.
        /// </summary>
        private IEnumerable<ArrangementItemInput> GetLineModuleInputs(DcLink dcLink)
        {
            var lineModules = dcLink.GetLineModules();
            var terminalAdapters = dcLink.GetTerminalAdapters();

            foreach (var lineModule in lineModules)
            {
                var assignedIds = lineModule.GetPersistedCombiAssignmentSlots()
                                            .Select(x => x.SelectedAxisId)
                                            .ToArray();
                var articleContainerIds = lineModule.GetPrimaryArticleContainerIds().ToArray();

                var lineModuleConfigItemProvider = _lineModuleDataFactory.CreateConfigItemProvider(lineModule.Id);
                // Keeps only the terminal adapter entries whose key is one of the module's primary
                // article container ids; for containers A and B and adapter keys A and C, the
                // module receives only A's position.
                var lineModuleTerminalAdapters = terminalAdapters.IntersectBy(articleContainerIds, x => x.Key)
                                                .ToDictionary();
                yield return new ArrangementItemInputBuilder()
                            .WithMainType(ArrangementItemType.LineModule)
                            .WithId(lineModule.Id)
                            .WithName(lineModule.Name)
                            .WithBaseTypeOrderNumber(lineModule.GetSelectedBaseTypeOrderNumber())
                            .WithControlElectronics(FindConnectedControlElectronics(lineModule.Id))
                            .WithLineModuleConfigItemProvider(lineModuleConfigItemProvider)
                            .WithAssignedIds(assignedIds)
                            .WithLineModuleArticleContainerIds(articleContainerIds)
                            .WithTerminalAdapterPosition(lineModuleTerminalAdapters)
                            .WithTypeOfConstruction(lineModule.GetTypeOfConstruction())
                            .Build();
            }
        }

        /// <summary>
        /// A braking module missing from the terminal adapter map gets a null position. The item id
        /// comes from GetModuleId while the map lookup uses Id, and a missing order number
        /// configuration passes a null base type order number.
        /// </summary>
        private static IEnumerable<ArrangementItemInput> GetBrakingModuleInputs(DcLink dcLink)
        {
            var brakingModules = dcLink.GetBrakingModules().ToList();
            var terminalAdapters = dcLink.GetTerminalAdapters();

            foreach (var brakingModule in brakingModules)
            {
                var isInTerminalAdapters = terminalAdapters.TryGetValue(brakingModule.Id, out var terminalAdapterPosition);

                // A null type of construction becomes the enum's default value through
                // GetValueOrDefault.
                yield return new ArrangementItemInputBuilder()
                        .WithMainType(ArrangementItemType.BrakingModule)
                        .WithId(brakingModule.GetModuleId())
                        .WithName(brakingModule.GetName())
                        .WithBaseTypeOrderNumber(brakingModule.GetOrderNumbersForConfiguration()?.BaseTypeOrderNumber)
                        .WithBrakingResistor(brakingModule.GetBrakingResistorId())
                        .WithTerminalAdapterPosition(isInTerminalAdapters ? terminalAdapterPosition : null)
                        .WithTypeOfConstruction(brakingModule.GetTypeOfConstruction().GetValueOrDefault())
                        .Build();
            }
        }

        /// <summary>
        /// Clearances carry a subtype and a custom width instead of a terminal adapter position;
        /// their id is given in ToString form, the same form the debug info factory compares
        /// against.
        /// </summary>
        private static IEnumerable<ArrangementItemInput> GetClearanceInputs(DcLink dcLink)
        {
            var clearances = dcLink.GetClearances();

            foreach (var clearance in clearances)
            {
                yield return new ArrangementItemInputBuilder()
                        .WithMainType(ArrangementItemType.Clearance)
                        .WithSubType(clearance.Type)
                        .WithId(clearance.Id.ToString())
                        .WithName(clearance.Name)
                        .WithCustomWidth(clearance.Width)
                        .Build();
            }
        }

        /// <summary>
        /// Capacitor names come from list position, so the first is Capacitor Module 1 and the
        /// third Capacitor Module 3; a change in list order renames them. A missing terminal
        /// adapter entry gives a null position.
        /// </summary>
        private static IEnumerable<ArrangementItemInput> GetCapacitorModuleInputs(DcLink dcLink)
        {
            var capacitorModules = dcLink.GetCapacitorModules().ToList();
            var terminalAdapters = dcLink.GetTerminalAdapters();

            for (var i = 0; i < capacitorModules.Count; i++)
            {
                var isInTerminalAdapters = terminalAdapters.TryGetValue(capacitorModules[i].Id, out var terminalAdapterPosition);
                yield return new ArrangementItemInputBuilder()
                        .WithMainType(ArrangementItemType.CapacitorModule)
                        .WithId(capacitorModules[i].Id)
                        .WithName($"Capacitor Module {(i + 1)}")
                        .WithTerminalAdapterPosition(isInTerminalAdapters ? terminalAdapterPosition : null)
                        .Build();
            }
        }

        /// <summary>
        /// A link without a control supply module group yields no items. Unlike braking and
        /// capacitor modules, the position is read by indexer, so each module id is expected in the
        /// map.
        /// </summary>
        private IEnumerable<ArrangementItemInput> GetCsmInputs(DcLink dcLink)
        {
            var csms = dcLink.GetControlSupplyModuleGroup()?.GetControlSupplyModules()
                       ?? [];
            var terminalAdapters = dcLink.GetTerminalAdapters();

            foreach (var csm in csms)
            {
                var csmInput = _csmDataProviderInputFactory.Create(dcLink.Id, csm.Id);
                yield return new ArrangementItemInputBuilder()
                            .WithMainType(ArrangementItemType.ControlSupplyModule)
                            .WithId(csm.Id)
                            .WithName(csm.Name)
                            .WithCsmDataProviderInput(csmInput)
                            .WithTerminalAdapterPosition(terminalAdapters[csm.Id])
                            .Build();
            }
        }

        /// <summary>
        /// Walks the groups and their control units in order and returns "group name / control unit
        /// name" for the first unit with a logical connection whose target id equals the given id,
        /// compared ordinally; returns an empty string when none matches.
        /// </summary>
        private string FindConnectedControlElectronics(string driveObjectId)
        {
            foreach (var ceGroup in _project.ControlElectronics.GetControlElectronicsGroups())
            {
                foreach (var controlUnit in ceGroup.GetControlUnits())
                {
                    if (controlUnit.GetLogicalConnections().Any(lc => string.Equals(lc.Target.Id, driveObjectId)))
                    {
                        return $"{ceGroup.Name} / {controlUnit.GetName()}";
                    }
                }
            }

            return string.Empty;
        }
    }
}
