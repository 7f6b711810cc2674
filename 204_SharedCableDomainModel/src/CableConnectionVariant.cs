/*
 * Ways a cable connection can be built; None is the zero default.
 */
namespace Shared.Cable.DomainModel
{
    public enum CableConnectionVariant
    {
        None,
        BasicCable,
        SingleCableTail,
        CableTailWithBasicCable,
        BasicCableWithOneExtension
    }
}
