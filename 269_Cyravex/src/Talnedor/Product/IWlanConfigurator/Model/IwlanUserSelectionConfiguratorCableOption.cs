using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model
{
    /// <summary>
    /// This class describes an IwlanUserSelectionConfigurator cable option.
    /// </summary>
    public class IwlanUserSelectionConfiguratorCableOption : UserSelectionConfiguratorOptionalString
    {
        /// <summary>
        /// Gets or sets the name of the predecessor option within the cable.
        /// </summary>
        /// <value>
        /// The name of the predecessor option.
        /// </value>
        public string PredecessorOptionName { get; set; }

        /// <summary>
        /// Gets or sets the name of the successor option within the cable.
        /// </summary>
        /// <value>
        /// The name of the successor option.
        /// </value>
        public string SuccessorOptionName { get; set; }
    }
}
