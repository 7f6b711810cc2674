/*
 * Exposes one immutable array of 24 V consumers and a multi-axis group name, each with its own
 * nullable change event.
 */
using System;
using Desktop.Common.UI.Backend.Controller;
using Shared.DCLink.DomainModel.DcLink24V;
using System.Collections.Immutable;

namespace Desktop.DCLink.UI.Backend.DcLink24V
{
    public interface ITst24VController : IController
    {
        ImmutableArray<DcLink24VConsumer> Consumers { get; }

        string MultiAxisGroupName { get; }

        event EventHandler? ConsumersChanged;

        event EventHandler? MultiAxisGroupNameChanged;
    }
}
