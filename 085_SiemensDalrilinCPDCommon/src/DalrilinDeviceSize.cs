/*
 * Lists device sizes. None and unknown sit apart from the real sizes, and S10_S12 is a combined
 * size.
 */
using System.ComponentModel.DataAnnotations;

namespace Siemens.Dalrilin.CPD.Common
{
    public enum DalrilinDeviceSize
    {
        none,
        unknown,
        S00,
        S0,
        S2,
        S3,
        S6,
        S10,
        S12,
        S10_S12
    }
}
