/*
 * Other and BulkPackage share the value 1 and compare equal. Because all values are explicit,
 * reordering members changes nothing.
 */
using System.ComponentModel.DataAnnotations;

namespace Siemens.Dalrilin.CPD.Common
{
    public enum ProductVariantRcbo
    {
        None = 0,
        Other = 1,
        BulkPackage = 1,
        ChinaLine = 2,
        PigTail = 4,
        NTail = 5,
        WoTail = 6,
        Balcony = 7,
        Compact = 8,
        WithTripIndicator = 9,
    }
}
