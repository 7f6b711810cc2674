/*
 * Applies the shared output address space check to the ET200_SP_HA device type.
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA;

public class AddressSpaceOutputExceededRule : Base.BaseAddressSpaceOutputExceededRule
{
    public AddressSpaceOutputExceededRule() : base("ET200_SP_HA")
    { }
}
