/*
 * Builds the 24V control electronics view of consumer groups by enriching the persisted groups
 * with current project data. CreateExtendedConsumerGroupData first fills _smesPerConsumer, which
 * maps each consumer id to the SMEs connected to it, across every control unit under the parent
 * control electronics. Only then does it pass each stored group through
 * ExtendPersistedConsumerGroup. That step rebuilds the control units, terminal modules, DriveCliq
 * hubs and SMCs from project adapters and the two injected factories, drops entries that no longer
 * resolve and attaches SMEs from the map. The map is filled before any group is extended and is
 * read while the groups are yielded.
 */
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Shared.CE.Infrastructure.Factories;

public sealed class Ce24VDataFactory : ICe24VDataFactory
{
    private readonly IReadOnlyProject _project;
    private readonly ICable24VForCeDataFactory _cable24VForCeDataFactory;
    private readonly IDriveCliqForCeDataFactory _dqForCeDataFactory;
    /// <summary>
    /// Keyed by control unit device id or by endpoint target id; cleared and refilled on each
    /// enumeration of CreateExtendedConsumerGroupData, so it holds only the data of the most recent
    /// device.
    /// </summary>
    private readonly Dictionary<string, List<Cable24VSmxForCe>> _smesPerConsumer;

    public Ce24VDataFactory(IReadOnlyProject project, ICable24VForCeDataFactory cable24VForCeDataFactory,
        IDriveCliqForCeDataFactory dqForCeDataFactory)
    {
        _project = project;
        _cable24VForCeDataFactory = cable24VForCeDataFactory;
        _dqForCeDataFactory = dqForCeDataFactory;
        _smesPerConsumer = new Dictionary<string, List<Cable24VSmxForCe>>();
    }

    /// <summary>
    /// This is a lazy iterator, so the device lookup, the exception for an unknown id and the map
    /// rebuild happen only when enumeration starts, not at the call itself.
    /// </summary>
    public IEnumerable<ConsumerGroupForCe24V> CreateExtendedConsumerGroupData(string ce24VDeviceId)
    {
        var controlElectronics24V = _project.ControlElectronics.GetControlElectronics24V(ce24VDeviceId)
                                    ?? throw new InvalidOperationException("Could not find ce 24V adapter with id: " +
                                        ce24VDeviceId);

        // The map is built from the parent's control units, so SMEs wired to any control unit of
        // that control electronics are found; it must be filled before the first group is extended
        // below.
        InitSmeDictionary(controlElectronics24V.ParentId);
        var consumerGroupsForCe24V = controlElectronics24V.GetConsumerGroups().ToArray();

        foreach (var consumerGroup in consumerGroupsForCe24V)
        {
            var extendedConsumerGroup = ExtendPersistedConsumerGroup(consumerGroup);
            yield return extendedConsumerGroup;
        }

    }

    /// <summary>
    /// Copmputes a mapping, which SME is connected to which target.
    /// </summary>
    private void InitSmeDictionary(string controlElectronicsId)
    {
        // Clearing removes the previous device's entries, so SMEs are not attributed twice or to
        // the wrong device.
        _smesPerConsumer.Clear();
        var controlUnits = _project.ControlElectronics.GetControlUnits(controlElectronicsId).ToArray();

        foreach (var controlUnit in controlUnits)
        {
            // Collects the SMEs of every axis on this control unit; these are the candidate ids
            // the DriveCliq factory checks for connections.
            var smxForCes = controlUnit.GetAxisPropertyContainers()
                .SelectMany(x => _cable24VForCeDataFactory.GetSensorModuleExternalsForCe(x.ItemId)).ToArray();
                
            var connections = _dqForCeDataFactory.GetConnectedSensorModuleExternalsForCe(controlUnit.Id,
                smxForCes.Select(x => x.Id).ToArray()).ToArray();

            // Entkoppelt verwenden wir die DQ Daten derzeit nur zur Bestimmung der Endpoints, an denen eine SME angeschlossen ist.
            // Die Connection-ID identifiziert somit derzeit nur den Endpunkt.
            foreach (var connectedSme in connections)
            {
                // Resolves the consumer key: a ControlUnit target gives its device id through its
                // article container, TerminalModule targets give null and are skipped, and any
                // other target type is keyed by its TargetId unchanged.
                var consumerId = connectedSme.TargetType switch
                {
                    EndpointTypeForCe24V.ControlUnit => _project
                        .GetDeviceIdByArticleContainer(connectedSme.TargetId),
                    EndpointTypeForCe24V.TerminalModule => null,
                    _ => connectedSme.TargetId
                };

                if (string.IsNullOrEmpty(consumerId))
                {
                    continue;
                }

                // First throws if a returned connection names an SME that is not among the
                // candidates passed in, so the DriveCliq factory may report only ids from that
                // list.
                var smxForCe = smxForCes.First(x => x.Id == connectedSme.SmeId);

                // Several SMEs on one consumer build up in a single list; for example, two SMEs
                // whose target is H1 give H1 -> [sme1, sme2].
                if (_smesPerConsumer.TryGetValue(consumerId, out var smesForConsumer))
                {
                    smesForConsumer.Add(smxForCe);
                }
                else
                {
                    _smesPerConsumer.Add(consumerId, [smxForCe]);
                }
            }
        }
    }

    /// <summary>
    /// The four collections are materialized here so the map is read while it still belongs to this
    /// device; the with expression copies the record and keeps every other persisted property.
    /// </summary>
    private ConsumerGroupForCe24V ExtendPersistedConsumerGroup(ConsumerGroupForCe24V consumerGroup)
    {
        var extendedControlUnits = ExtendPersistedControlUnit(consumerGroup.ControlUnits).ToArray();
        var extendedTerminalModules = ExtendPersistedTerminalModule(consumerGroup.TerminalModules).ToArray();
        var extendedDriveCliqHubs = ExtendPersistedDQHub(consumerGroup.DriveCliqHubs).ToArray();
        var extendedSmcs = ExtendPersistedSmc(consumerGroup.Smcs).ToArray();

        return consumerGroup with
        {
            ControlUnits = extendedControlUnits,
            TerminalModules = extendedTerminalModules,
            DriveCliqHubs = extendedDriveCliqHubs,
            Smcs = extendedSmcs
        };
    }

    /// <summary>
    /// Control units no longer found in the project are left out, and the rest take their name and
    /// selected control unit id from the live adapter.
    /// </summary>
    private IEnumerable<ControlUnit24V> ExtendPersistedControlUnit(
        IEnumerable<ControlUnit24V> controlUnits)
    {
        foreach (var originalControlUnit in controlUnits)
        {
            var controlUnitAdapter = _project.ControlElectronics.GetControlUnit(originalControlUnit.Id);

            if (controlUnitAdapter is null)
            {
                continue;
            }

            // Looked up by the adapter id; a unit with no entry gets an empty SME array rather
            // than null.
            var smesForControlUnit = _smesPerConsumer.GetValueOrDefault(controlUnitAdapter.Id)
                                         ?.Select(ToSmx24V).ToArray() ??
                                     [];

            yield return originalControlUnit with
            {
                Name = controlUnitAdapter.Name,
                InternalId = controlUnitAdapter.GetSelectedControlUnitId(),
                Smes = smesForControlUnit
            };
        }

    }
    
    /// <summary>
    /// Prefixes the SME name with its axis name, so axis X1 and SME S1 give "X1 / S1"; an unknown
    /// axis yields null, which interpolates as empty and gives " / S1".
    /// </summary>
    private Smx24V ToSmx24V(Cable24VSmxForCe sme)
    {
        var axisName = _project.GetAxis(sme.AxisId)?.Name;
        var name = $"{axisName} / {sme.Name}";
        
        return new Smx24V
        {
            Id = sme.Id,
            Name = name,
            OrderNumber = sme.OrderNumber
        };
    }

    /// <summary>
    /// Terminal modules with a ControlUnitId are resolved under that control unit; those without
    /// one are looked up through the cable factory and named with the axis prefix. In either case,
    /// modules that cannot be resolved are dropped.
    /// </summary>
    private IEnumerable<TerminalModule24V> ExtendPersistedTerminalModule(
        IEnumerable<TerminalModule24V> terminalModules)
    {
        foreach (var terminalModule in terminalModules)
        {
            // The SME list is found only if InitSmeDictionary stored entries under this terminal
            // module id, and otherwise it is empty.
            var smesForTerminalModule = _smesPerConsumer.GetValueOrDefault(terminalModule.Id)
                                            ?.Select(ToSmx24V).ToArray() ??
                                        [];

            if (!string.IsNullOrEmpty(terminalModule.ControlUnitId))
            {
                var controlUnitAdapter = _project.ControlElectronics.GetControlUnit(terminalModule.ControlUnitId);
                if (controlUnitAdapter is null)
                {
                    continue;
                }

                var terminalModuleContainer = controlUnitAdapter.GetTerminalModules()
                    .FirstOrDefault(t => t.Id == terminalModule.Id);
                if (terminalModuleContainer is null)
                {
                    continue;
                }

                yield return terminalModule with
                {
                    Name = terminalModuleContainer.Name,
                    OrderNumber = terminalModuleContainer.OrderNumber,
                    TerminalModuleType = terminalModuleContainer.TerminalModuleType,
                    Smes = smesForTerminalModule
                };
            }
            else
            {
                var terminalModuleForCe = _cable24VForCeDataFactory.GetTerminalModuleForCe(terminalModule.Id);
                if (terminalModuleForCe is not null)
                {
                    var axisName = _project.GetAxis(terminalModuleForCe.AxisId)?.Name;
                    var name = $"{axisName} / {terminalModuleForCe.Name}";

                    yield return terminalModule with
                    {
                        Name = name,
                        OrderNumber = terminalModuleForCe.OrderNumber,
                        TerminalModuleType = terminalModuleForCe.Type,
                        Smes = smesForTerminalModule
                    };
                }
            }
        }
    }

    /// <summary>
    /// Hubs whose control unit or DriveCliq hub entry is missing are dropped, and the rest take
    /// their name, order number and type from the DriveCliq hub data.
    /// </summary>
    private IEnumerable<DriveCliqHub24V> ExtendPersistedDQHub(
        IEnumerable<DriveCliqHub24V> hubs)
    {
        foreach (var hub in hubs)
        {
            var controlUnitAdapter = _project.ControlElectronics.GetControlUnit(hub.ControlUnitId);

            if (controlUnitAdapter is null)
            {
                continue;
            }

            var hubFromDq = controlUnitAdapter.DriveCliq.Hub.GetHubs().FirstOrDefault(h => h.Id == hub.Id);

            if (hubFromDq is null)
            {
                continue;
            }

            var smesForHub = _smesPerConsumer.GetValueOrDefault(hub.Id)?.Select(ToSmx24V).ToArray() ?? [];

            yield return hub with
            {
                Name = hubFromDq.Name,
                OrderNumber = hubFromDq.OrderNumber,
                DriveCliqHubType = hubFromDq.Type,
                Smes = smesForHub
            };
        }
    }

    /// <summary>
    /// Keeps only the SMCs the cable factory still resolves and renames each in the same "axis /
    /// name" form that ToSmx24V uses.
    /// </summary>
    private IEnumerable<Smx24V> ExtendPersistedSmc(IEnumerable<Smx24V> smcs)
    {
        foreach (var smc in smcs)
        {
            var externalSmc = _cable24VForCeDataFactory.GetSensorModuleCabinetForCe(smc.Id);
            if (externalSmc is not null)
            {
                var axisName = _project.GetAxis(externalSmc.AxisId)?.Name;
                var name = $"{axisName} / {externalSmc.Name}";
                
                yield return smc with {Name = name, OrderNumber = externalSmc.OrderNumber};
            }
        }
    }
}
