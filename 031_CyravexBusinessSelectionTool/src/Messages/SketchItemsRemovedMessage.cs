/*
 * Announces removed sketch items. The params constructor lets callers list items directly, the
 * other takes any sequence, and both pass them to IdentifiableRemovedMessage.
 */
namespace Cyravex.Business.SelectionTool.Messages
{
    using System.Collections.Generic;

    using Cyravex.Business.Messages;
    using Cyravex.Business.SelectionTool.Model.Sketches;
    using Cyravex.Graph;

    public class SketchItemsRemovedMessage : IdentifiableRemovedMessage
    {



        #region Constructors

        public SketchItemsRemovedMessage(object sender, IEnumerable<SketchItem> sketches)
            : base(sender, sketches) { }

        public SketchItemsRemovedMessage(object sender, params SketchItem[] sketches)
            : base(sender, sketches) { }

        #endregion
    }
}
