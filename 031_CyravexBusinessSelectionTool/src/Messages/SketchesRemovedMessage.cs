/*
 * Announces removed sketches, given either as a sequence or as a params list, both passed to
 * IdentifiableRemovedMessage.
 */
namespace Cyravex.Business.SelectionTool.Messages
{
    using System.Collections.Generic;

    using Cyravex.Business.Messages;
    using Cyravex.Business.SelectionTool.Model.Sketches;
    using Cyravex.Graph;

    public class SketchesRemovedMessage : IdentifiableRemovedMessage
    {



        #region Constructors

        public SketchesRemovedMessage(object sender, IEnumerable<Sketch> sketches)
            : base(sender, sketches) { }

        public SketchesRemovedMessage(object sender, params Sketch[] sketches)
            : base(sender, sketches) { }

        #endregion
    }
}
