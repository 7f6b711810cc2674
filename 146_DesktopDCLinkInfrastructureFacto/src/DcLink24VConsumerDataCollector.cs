/*
 * Collects the 24 V consumers of a whole DC link or of a single arrangement item. The Create
 * overloads choose the consumer groups and pass them to the shared base Create. The override of
 * CreateDcLink24VConsumers then appends one consumer per VSM article and one per AIM article found
 * on the DC link, after the base consumers. These extra consumers are named with translated texts
 * in the en-US culture.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.InteropServices;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.DcLink24V;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.DcLink24V;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.DCLink.Infrastructure.Factories;

public sealed class DcLink24VConsumerDataCollector : ConsumerDataCollectorBase, IDcLink24VConsumerGroupDataCollector
{
    private readonly ISizerGlobalization _sizerGlobalization;

    public DcLink24VConsumerDataCollector(
        IProject project,
        IMotorDataFor24vFactory motorDataFactory,
        Desktop.Common.Infrastructure.Factories.Interfaces.IDriveCliqForDcLink24VFactory dqFactory,
        IArrangementInputCollector arrangementInputCollector,
        ISizerGlobalization sizerGlobalization) : base(project, motorDataFactory, dqFactory, arrangementInputCollector)
    {
        _sizerGlobalization = sizerGlobalization;
    }

    public ConsumersData Create(string dcLinkId)
    {
        var dcLink = _project.GetDCLinkById(dcLinkId) ?? throw new InvalidOperationException($"DC link is missing: {dcLinkId}");
        var consumerGroups = dcLink.Get24VConsumerGroups().ToImmutableArray();

        return Create(dcLink, consumerGroups);
    }

    /// <summary>
    /// A null item falls back to the whole DC link.
    /// </summary>
    public ConsumersData Create(string dcLinkId, ArrangementItem item, string consumerGroupId)
    {
        if (item is null)
        {
            return Create(dcLinkId);
        }

        var dcLink = _project.GetDCLinkById(dcLinkId) ?? throw new InvalidOperationException($"DC link is missing: {dcLinkId}");

        // With a consumer group id, only a basic line filter is collected alone, as a group with
        // an empty id that holds just the item. Any other item type yields the whole DC link.
        if (!string.IsNullOrEmpty(consumerGroupId))
        {
            if (item.TypeInfo.MainType == ArrangementItemType.BasicLineFilter)
            {
                var consumerGroup = new ConsumerGroup(string.Empty, ImmutableCollectionsMarshal.AsImmutableArray(new[] { item.Id }));
                return Create(dcLink, [consumerGroup]);
            }
            return Create(dcLinkId);
        }

        // For items where IsAimOrBlf holds, no group consumers are built, but the override still
        // adds the VSM and AIM consumers.
        if (item.TypeInfo.MainType.IsAimOrBlf())
        {
            return Create(dcLink, Array.Empty<ConsumerGroup>());
        }

        // Any other item becomes a one-consumer group with an empty group id.
        var itemConsumerGroup = new ConsumerGroup(string.Empty, ImmutableCollectionsMarshal.AsImmutableArray(new[] { item.Id }));

        return Create(dcLink, new[] { itemConsumerGroup });
    }

    protected override IEnumerable<DcLink24VConsumer> CreateDcLink24VConsumers(
        IReadOnlyDCLink dcLink,
        IEnumerable<ConsumerGroup> consumerGroups,
        Dictionary<string, ArrangementItemInput> arrangement)
    {
        // The appended consumers come after the CombiSlotType ordering and are not sorted with it.
        // None of them is typed as a motor module, so they never reach the motor data lookups.
        return base.CreateDcLink24VConsumers(dcLink, consumerGroups, arrangement)
            .Concat(CreateVsmConsumers(dcLink))
            .Concat(CreateAimConsumers(dcLink));
    }

    /// <summary>
    /// This is a lazy iterator, so the DC link is queried only when the base Create materialises
    /// the sequence. Each VSM is typed as a line module and flagged with IsVsm.
    /// </summary>
    private IEnumerable<DcLink24VConsumer> CreateVsmConsumers(IReadOnlyDCLink dcLink)
    {
        var arts = dcLink.GetVsmArticleDataFromDcLink24V();

        foreach (var art in arts)
        {
            yield return new DcLink24VConsumer
            {
                ConsumerGroupId = art.ArticleContainerId,
                Id = art.ArticleId,
                Name = _sizerGlobalization.GetTranslatedText("ID_DriveCliq_DeviceType_VSM_Full", System.Globalization.CultureInfo.GetCultureInfo("en-US")),
                OrderNumber = art.OrderNumber,
                TypeInfo = new ArrangementItemTypeInfo { MainType = ArrangementItemType.LineModule },
                IsVsm = true
            };
        }
    }

    /// <summary>
    /// Each AIM article becomes an active interface module consumer that sets no connected axis or
    /// terminal adapter position.
    /// </summary>
    private IEnumerable<DcLink24VConsumer> CreateAimConsumers(IReadOnlyDCLink dcLink)
    {
        var arts = dcLink.GetAimArticleDataFromDcLink24V();

        foreach (var art in arts)
        {
            yield return new DcLink24VConsumer
            {
                ConsumerGroupId = art.ArticleContainerId,
                Id = art.ArticleId,
                Name = _sizerGlobalization.GetTranslatedText("Sizer_ID_AIM_Full_Name", System.Globalization.CultureInfo.GetCultureInfo("en-US")),
                OrderNumber = art.OrderNumber,
                TypeInfo = new ArrangementItemTypeInfo { MainType = ArrangementItemType.ActiveInterfaceModule }
            };
        }
    }
}
