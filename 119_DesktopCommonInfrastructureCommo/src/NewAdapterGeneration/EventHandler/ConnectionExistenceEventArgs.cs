/*
 * Event data carrying keyed connection changes, with each key paired with its change type.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.Infrastructure.Commons.NotificationHandling;

namespace Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler
{
    public sealed class ConnectionExistenceEventArgs : System.EventArgs
    {
        /// <summary>
        /// One shared instance with no changes.
        /// </summary>
        public static readonly ConnectionExistenceEventArgs Empty =
            new ConnectionExistenceEventArgs(Enumerable.Empty<(string, ObjectChangeType)>());

        public ConnectionExistenceEventArgs(IEnumerable<(string Key, ObjectChangeType type)> changes)
        {
            // ToArray takes a snapshot of the sequence, so a lazy source is enumerated once, here,
            // rather than on each read of Changes.
            Changes = changes.CloneEnumerable(x => ((string)x.Key.Clone(), x.type)).ToArray();
        }

        public IEnumerable<(string Key, ObjectChangeType type)> Changes { get; }
    }
}
