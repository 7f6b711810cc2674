/*
 * Announces one created sketch, passed to IdentifiableCreatedMessage as its only identifiable.
 */
namespace Cyravex.Business.SelectionTool.Messages
{
    using Cyravex.Business.SelectionTool.Model.Sketches;
    using Cyravex.Business.Messages;

    public class SketchesCreatedMessage : IdentifiableCreatedMessage
    {



        #region Constructors

        public SketchesCreatedMessage(object sender, Sketch sketch)
            : base(sender, sketch) { }

        #endregion
    }
}
