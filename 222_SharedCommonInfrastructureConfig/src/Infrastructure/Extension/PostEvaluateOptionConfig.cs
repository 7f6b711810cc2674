using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure.Extension
{
    /// <summary>
    /// Collects the result of several extensions. Once any of them turns off order-number updating,
    /// it stays off.
    /// </summary>
    internal class PostEvaluateOptionConfig : IPostEvaluateOptionConfig
    {
        private bool _updateOrderNumberData = true;
        /// <summary>
        /// Defines if changes in the extension should be noted in the according configuration.
        /// By default this will be set to <b>true</b>.
        /// If changes in an extension should not add to the OrderNumber it can be set to false.
        /// AND operation with other extensions.
        /// </summary>
        public bool UpdateOrderNumberData 
        { 
            get { return _updateOrderNumberData; }
            // Setting true after false has no effect, because the flag can only go from true to
            // false.
            set { _updateOrderNumberData &= value; }
        }
    }
}
