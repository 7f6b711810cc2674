// Missing class written from its caller (DcLink24VConsumerExtensions): a 24 V consumer group node with its children.
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.DataTypes.TreeNodes;

namespace Desktop.DCLink.UI.Frontend.ViewModels.DcLink24V
{
    /// <summary>
    /// Group node of the 24 V tree; carries the summed consumption of its consumers.
    /// </summary>
    public sealed class GroupNode24VViewModel : GroupNodeViewModel
    {
        private NumericOutputValue _consumption;

        /// <summary>
        /// The consumption of the group on the 24 V bus.
        /// </summary>
        public NumericOutputValue Consumption
        {
            get => _consumption;
            init => SetProperty(ref _consumption, value);
        }
    }
}
