/*
 * Selection message for sketch items; a single item is wrapped in a one-element list so both
 * constructors reach the base the same way.
 */
namespace Cyravex.Business.SelectionTool.Messages
{
    using System.Collections.Generic;
    using System.Linq;

    using Cyravex.Business.SelectionTool.Model.Sketches;

    public class SketchItemsSelectedMessage : IdentifiableSelectedMessage
    {



        #region Constructors

        public SketchItemsSelectedMessage(object sender, SketchItem sketchItem)
            : this(sender, new List<SketchItem> { sketchItem })
        {
        }

        public SketchItemsSelectedMessage(object sender, IEnumerable<SketchItem> sketchItems)
            : base(sender, sketchItems)
        {
        }

        #endregion



        #region Public Properties

        /// <summary>
        /// Throws on an empty selection and gives null when the first item is not a SketchItem.
        /// </summary>
        public SketchItem SketchItem => Identifiables.First() as SketchItem;

        public IEnumerable<SketchItem> SketchItems => Identifiables.OfType<SketchItem>();

        #endregion
    }
}
