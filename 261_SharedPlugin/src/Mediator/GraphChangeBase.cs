/*
 * Abstract base record holding the changed graph; the derived change records inherit its Graph
 * property and record value equality.
 */
using Cyravex.Plugin;

namespace Shared.Plugin.Mediator;

public abstract record GraphChangeBase(IGraph Graph);
