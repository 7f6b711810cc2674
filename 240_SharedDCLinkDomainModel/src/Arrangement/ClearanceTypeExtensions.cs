/*
 * Maps a clearance type to its fixed article string. Only Adapter and Jumper have one.
 */
using Shared.DCLink.DomainModel.Enums;
using System.ComponentModel;

namespace Shared.DCLink.DomainModel.Arrangement
{
    public static class ClearanceTypeExtensions
    {
        /// <summary>
        /// Unknown, Clearance, Placeholder and Clearance24VDcSupplyReset fall to the default arm
        /// and throw InvalidEnumArgumentException.
        /// </summary>
        public static string GetMlfb(this ClearanceType type) => type switch
        {
            ClearanceType.Adapter => "6SL3162-2BM01-0AA0",
            ClearanceType.Jumper => "6SL3162-2BM20-0AA0",
            _ => throw new InvalidEnumArgumentException()
        };        
    }
}
