/*
 * Selection message for one or more racks, built on ArticleSelectedMessage, with typed views of
 * the selected items.
 */
namespace Cyravex.Business.SelectionTool.Messages
{
    using System.Collections.Generic;
    using System.Linq;

    using Cyravex.Business.SelectionTool.Model;

    public class RackSelectedMessage : ArticleSelectedMessage
    {
        public RackSelectedMessage(object sender, Rack rack)
            : this(sender, new List<Rack> { rack })
        {
        }

        public RackSelectedMessage(object sender, IEnumerable<Rack> racks)
            : base(sender, racks)
        {
        }

        /// <summary>
        /// First() throws on an empty selection, and a first item that is not a Rack gives null.
        /// </summary>
        public Rack Rack => Identifiables.First() as Rack;

        public IEnumerable<Rack> Racks => Identifiables.OfType<Rack>();
    }
}
