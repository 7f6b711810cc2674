using Cyravex.SelectionTool.Business.Rules.Base;


namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    ///     Checks if the sum of output bytes overflows the limit.
    /// </summary>
    public class AddressSpaceOutputExceededRule : BaseAddressSpaceOutputExceededRule
    {
        /// <summary>
        /// Applies the shared output address-space check to ET200_SP devices.
        /// </summary>
        public AddressSpaceOutputExceededRule() : base("ET200_SP")
        {
        }
    }
}
