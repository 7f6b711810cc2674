/*
 * Announces newly created sketch items by passing the whole sequence to IdentifiableCreatedMessage
 * as its identifiables.
 */
namespace Cyravex.Business.SelectionTool.Messages
{
    using System.Collections.Generic;

    using Cyravex.Business.SelectionTool.Model.Sketches;
    using Cyravex.Business.Messages;

    public class SketchItemsCreatedMessage : IdentifiableCreatedMessage
    {



        #region Constructors

        public SketchItemsCreatedMessage(object sender, IEnumerable<SketchItem> sketchItems)
            : base(sender, sketchItems) { }

        #endregion
    }
}
