/*
 * Shared base for collectors that turn a DC link's 24 V consumer groups into ConsumersData. Create
 * gathers the DC link's arrangement inputs into a dictionary keyed by Id and resolves each
 * consumer id of each group against it. It then passes the ids of the motor-module consumers to
 * the motor data and sensor module external factories. Subclasses supply the groups and may
 * override CreateDcLink24VConsumers to add consumers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.InteropServices;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.DcLink24V;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.DCLink.Infrastructure.Factories;

public abstract class ConsumerDataCollectorBase
{
    protected readonly IReadOnlyProject _project;
    private readonly IMotorDataFor24vFactory _motorDataFactory;
    private readonly Desktop.Common.Infrastructure.Factories.Interfaces.IDriveCliqForDcLink24VFactory _dqFactory;
    private readonly IArrangementInputCollector _arrangementInputCollector;

    protected ConsumerDataCollectorBase(
        IReadOnlyProject project,
        IMotorDataFor24vFactory motorDataFactory,
        Desktop.Common.Infrastructure.Factories.Interfaces.IDriveCliqForDcLink24VFactory dqFactory,
        IArrangementInputCollector arrangementInputCollector)
    {
        _project = project;
        _motorDataFactory = motorDataFactory;
        _dqFactory = dqFactory;
        _arrangementInputCollector = arrangementInputCollector;
    }

    protected ConsumersData Create(IReadOnlyDCLink dcLink, IEnumerable<ConsumerGroup> consumerGroups)
    {
        // Braking-module inputs are re-keyed to the DC link's first braking module before the
        // dictionary is built, and ToDictionary throws if two inputs end up with the same Id.
        var arrangement = _arrangementInputCollector.GetItemInputs(dcLink)
            .Select(x => SetCorrectBrakningModuleId(dcLink, x))
            .ToDictionary(x => x.Id);

        var consumers = ImmutableCollectionsMarshal.AsImmutableArray(
            CreateDcLink24VConsumers(dcLink, consumerGroups, arrangement).ToArray());

        // Only motor-module consumers feed the two lookups below. For motor modules, the
        // consumer's Id is its own consumer id, not the item's.
        var motorModuleIds = consumers
            .Where(x => x.TypeInfo.MainType == ArrangementItemType.MotorModule)
            .Select(x => x.Id)
            .ToArray();
        var motorData = _motorDataFactory.GetMotorDataFor24V(motorModuleIds);

        var smes = _dqFactory.GetConnectedSensorModuleExternals(motorModuleIds);

        return new ConsumersData { Consumers = consumers, MotorData = motorData, Smes = smes };
    }

    private ArrangementItemInput SetCorrectBrakningModuleId(IReadOnlyDCLink dcLink, ArrangementItemInput input)
    {
        if (input.TypeInfo.MainType != ArrangementItemType.BrakingModule)
        {
            return input;
        }

        // The DC link must have at least one braking module whenever a braking-module input is
        // present. The input's Id is overwritten and the same input is returned.
        input.Id = dcLink.GetBrakingModules()[0].Id;
        return input;
    }

    /// <summary>
    /// Flattens all groups into one consumer per consumer id, keeps each group's article container
    /// id, and sorts the consumers by CombiSlotType. OrderBy is stable, so consumers with equal
    /// slot types keep their group order.
    /// </summary>
    protected virtual IEnumerable<DcLink24VConsumer> CreateDcLink24VConsumers(
        IReadOnlyDCLink dcLink,
        IEnumerable<ConsumerGroup> consumerGroups,
        Dictionary<string, ArrangementItemInput> arrangement)
        => consumerGroups.SelectMany(group => group.ConsumerIds.Select(
                consumerId => CreateConsumer(consumerId, group.ArticleContainerId, arrangement, dcLink)))
            .OrderBy(x => x.CombiSlotType);

    private DcLink24VConsumer CreateConsumer(
        string consumerId,
        string articleContainerId,
        IReadOnlyDictionary<string, ArrangementItemInput> arrangement,
        IReadOnlyDCLink dcLink)
    {
        // Resolution order is an exact Id match first, then the first input whose line-module
        // article container ids include the consumer id, then a DC-link braking module with that
        // id, mapped through its module id.
        if (!arrangement.TryGetValue(consumerId, out var item))
        {
            var lineModuleInput = arrangement.Values.FirstOrDefault(x => x.LineModuleArticleContainerIds.Contains(consumerId));
            if (lineModuleInput is not null)
            {
                item = lineModuleInput;
            }
            else
            {
                var brakingModule = dcLink.GetBrakingModules().Find(x => x.Id == consumerId);
                if (brakingModule is not null)
                {
                    var moduleId = brakingModule.GetModuleId();
                    arrangement.TryGetValue(moduleId, out item);
                }
            }
        }

        // An unresolved consumer id stops the whole collection with an exception.
        if (item is null)
        {
            throw new InvalidOperationException($"Item not found: {consumerId}");
        }

        ConnectedAxis? connectedAxis = null;

        // The names of both the connected axis and the item's own axis are read from the project
        // by id.
        if (!string.IsNullOrEmpty(item.ConnectedId))
        {
            var connected = _project.GetAxis(item.ConnectedId).Name;
            var axis = _project.GetAxis(item.Id).Name;
            connectedAxis = new ConnectedAxis(item.ConnectedId, connected, axis);
        }

        return new DcLink24VConsumer
        {
            ConsumerGroupId = articleContainerId,
            Id = item.TypeInfo.MainType == ArrangementItemType.MotorModule ? consumerId : item.Id,
            Name = item.Name,
            OrderNumber = item.BaseTypeOrderNumber ?? string.Empty,
            TypeInfo = item.TypeInfo,
            ConnectedAxis = connectedAxis,
            CombiSlotType = item.CombiSlotType,
            TerminalAdapterPosition = GetTerminalAdapterPosition(item, consumerId)
        };
    }

    /// <summary>
    /// An item of this type may hold a terminal adapter position per consumer; prefer that position when it is set,
    /// otherwise use the item's own terminal adapter position.
    /// </summary>
    protected static TerminalAdapterPosition? GetTerminalAdapterPosition(ArrangementItemInput item, string consumerId)
    {
        // GetValueOrDefault yields the default position for a missing key, so a missing entry and
        // an entry equal to the default both fall back to the item's own position.
        if (item.TypeInfo.MainType == ArrangementItemType.MotorModule &&
            item.TerminalAdapterPositions.GetValueOrDefault(consumerId) != default(TerminalAdapterPosition))
        {
            return item.TerminalAdapterPositions[consumerId];
        }

        return item.TerminalAdapterPosition;
    }
}
