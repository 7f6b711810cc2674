using Cyravex.SelectionTool.Business.Rules.Base;


namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    ///     Checks if the sum of input bytes overflows the limit.
    /// </summary>
    public class AddressSpaceInputExceededRule : BaseAddressSpaceInputExceededRule
    {
        /// <summary>
        /// Applies the shared input address-space check to ET200_SP devices.
        /// </summary>
        public AddressSpaceInputExceededRule() : base("ET200_SP")
        {
        }
    }
}
