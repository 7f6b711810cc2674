/*
 * Reports a transformed sketch item through the creation message type, carrying that single item
 * as its identifiable.
 */
using Cyravex.Business.SelectionTool.Model.Sketches;
using Cyravex.Business.Messages;

namespace Cyravex.Business.SelectionTool.Messages
{
    public class SketchItemTransformedMessage : IdentifiableCreatedMessage
    {
        #region Constructors

        public SketchItemTransformedMessage(object sender, SketchItem item)
            : base(sender, item)
        {
        }

        #endregion
    }
}
