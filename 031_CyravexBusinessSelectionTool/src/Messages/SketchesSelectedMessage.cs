/*
 * Selection message for sketches; a single sketch is wrapped in a one-element list before it
 * reaches the base message.
 */
namespace Cyravex.Business.SelectionTool.Messages
{
    using System.Collections.Generic;
    using System.Linq;

    using Cyravex.Business.SelectionTool.Model.Sketches;

    public class SketchesSelectedMessage : IdentifiableSelectedMessage
    {



        #region Constructors

        public SketchesSelectedMessage(object sender, Sketch sketch)
            : this(sender, new List<Sketch> { sketch })
        {
        }

        public SketchesSelectedMessage(object sender, IEnumerable<Sketch> sketches)
            : base(sender, sketches)
        {
        }

        #endregion



        #region Public Properties

        /// <summary>
        /// First() throws on an empty selection, and Sketches keeps only the items that are
        /// sketches.
        /// </summary>
        public Sketch Sketch => Identifiables.First() as Sketch;

        public IEnumerable<Sketch> Sketches => Identifiables.OfType<Sketch>();

        #endregion
    }
}
