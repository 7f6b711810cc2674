/*
 * Applies the shared input address space check to the ET200_SP_HA device type.
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA;

public class AddressSpaceInputExceededRule : Base.BaseAddressSpaceInputExceededRule
{
    public AddressSpaceInputExceededRule() : base("ET200_SP_HA")
    { }
}
