/*
 * Exposes a fuse's current as a value with unit, and its operating class.
 */
namespace Siemens.Dalrilin.CPD.Common.CommonInterfaces
{
    using Cyravex.Shared.Units;

    public interface ICpdFuse
    {
        ValueWithUnit FuseCurrent { get; }
        string FuseOperatingClass { get; }
    }
}
