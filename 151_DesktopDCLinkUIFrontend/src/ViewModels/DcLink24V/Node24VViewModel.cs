using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.DataTypes.TreeNodes;

namespace Desktop.DCLink.UI.Frontend.ViewModels.DcLink24V
{
    /// <summary>
    /// Specialized ViewModel for 24V DC-Link Nodes
    /// </summary>
    public sealed class Node24VViewModel : NodeViewModel
    {
        /// <summary>
        /// Stays null unless an object initializer sets Consumption.
        /// </summary>
        private NumericOutputValue _consumption;

        /// <summary>
        /// The current consumption of the configured item(s) on the 24V bus.
        /// </summary>
        public NumericOutputValue Consumption
        {
            get => _consumption;
            // Init-only, so the value is fixed once the node is built; SetProperty still raises
            // change notification for that single assignment.
            init => SetProperty(ref _consumption, value);
        }

        /// <summary>
        /// Creates a node without commands.
        /// </summary>
        public Node24VViewModel() : base(null, null)
        {
        }
    }
}
