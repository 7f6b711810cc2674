using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Messages
{
    /// <summary>
    ///     Sent when a Rack has been created.
    /// </summary>
    public class RackCreatedMessage : ArticleCreatedMessage
    {
        public RackCreatedMessage(object sender, Rack rack) : base(sender, rack)
        {
        }

        public RackCreatedMessage(object sender, IEnumerable<Rack> racks) : base(sender, racks)
        {
        }

        /// <summary>
        ///     The created Rack.
        /// </summary>
        public Rack Rack
        {
            // Returns null when Article is not a Rack, because the as cast does not throw.
            get { return Article as Rack; }
        }

        /// <summary>
        ///     The created Racks.
        /// </summary>
        public IEnumerable<Rack> Racks
        {
            // Only Rack instances are yielded, and nulls are skipped. The filter is re-run on each
            // enumeration.
            get { return Identifiables.OfType<Rack>(); }
        }
    }
}
