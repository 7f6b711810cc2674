/*
 * Whether a cable comes preassembled, preassembled with separate connectors, or not.
 */
namespace Shared.Cable.DomainModel
{
    public enum PreAssemblingType
    {
        PAT_PREASSEMBLED,
        PAT_PREASSEMBLED_SEPARATE_CONNECTORS,
        PAT_NO
    }
}
