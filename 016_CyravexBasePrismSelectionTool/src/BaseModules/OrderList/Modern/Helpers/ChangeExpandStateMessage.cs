// ChangeExpandStateMessage: asks the order list's grids and trees to expand or collapse all rows (missing from the first commit).
using Cyravex.Messaging;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers
{
    public class ChangeExpandStateMessage : Message
    {
        public ChangeExpandStateMessage(object sender, ExpandState state) : base(sender)
        {
            State = state;
        }

        public ExpandState State { get; }
    }
}
