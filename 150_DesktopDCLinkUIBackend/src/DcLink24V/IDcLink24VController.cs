/*
 * Exposes a DC link's 24 V consumers, bridge information and consumer groups, with the last two
 * looked up by string key. It edits terminal adapters through an ArrangementItem and 24 V bridges
 * through a TwinBridgeId. ConsumersChanged signals updates.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Desktop.Common.UI.Backend.Controller;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.DcLink24V;

namespace Desktop.DCLink.UI.Backend.DcLink24V
{
    public interface IDcLink24VController : IController
    {
        event EventHandler ConsumersChanged;

        /// <summary>
        /// Each element of this collection is itself an immutable array of consumers, so consumers
        /// come in rows rather than a flat list.
        /// </summary>
        IReadOnlyCollection<ImmutableArray<DcLink24VConsumer>> Items { get; }
        
        IReadOnlyDictionary<string, ConsumerBridgeInfo> ConsumerBridgeInfos { get; }

        bool IsChassis { get; }

        bool IsCombi { get; }

        bool IsResetNecessary { get; }

        IReadOnlyDictionary<string, ImmutableArray<string>> ConsumerGroups { get; }

        bool HasGroups();

        void GenerateGroups();

        void DeleteGroups();

        void AddAdapterOnTheLeft(ArrangementItem item);

        void AddAdapterOnTheRight(ArrangementItem item);

        void ExchangeAdapterPosition(ArrangementItem item);

        void DeleteTerminalAdapter(ArrangementItem item);

        void Manage24VBridge(TwinBridgeId twinBridgeId, bool isMerge);
    }
}
