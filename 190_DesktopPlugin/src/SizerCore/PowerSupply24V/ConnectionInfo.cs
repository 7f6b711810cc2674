// Missing piece written from its callers: a consumer group (by id) to be joined to a new 24 V port after the migrators ran.
using Cyravex.Plugin;

namespace Desktop.Plugin.SizerCore.PowerSupply24V;

internal sealed record ConnectionInfo(string ConsumerGroupId, INetworkInterface NewPortInterface);
