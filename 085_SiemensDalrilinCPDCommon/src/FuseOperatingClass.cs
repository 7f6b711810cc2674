/*
 * Fuse operating classes; GG through GM carry Description texts.
 */
namespace Siemens.Dalrilin.CPD.Common;

using System.ComponentModel;

public enum FuseOperatingClass
{
    None,

    [Description("gG")]
    GG,

    [Description("aM")]
    AM,

    [Description("gFF")]
    GFF,
   
    [Description("gM")]
    GM,
    
    /// <summary>
    /// CC is 100, so J through K5 follow as 101 to 106.
    /// </summary>
    CC = 100,
    J,
    L,
    RK1,
    RK5,
    K1,
    K5,
}
