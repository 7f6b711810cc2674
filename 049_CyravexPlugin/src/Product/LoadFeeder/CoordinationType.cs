/*
 * CoordType1 is 0, so an unset value equals CoordType1.
 */
using System.ComponentModel;

namespace Cyravex.Plugin.Product.LoadFeeder;

public enum CoordinationType
{
    [Description("Type1")]
    CoordType1,

    [Description("Type2")]
    CoordType2,

    [Description("Type1and2")]
    CoordType1And2,
}
