/*
 * Marks supply systems as bit flags while the DbString texts count upward: text n belongs to the
 * value 2 to the power n − 1, so "4" is 8 and "19" is 262144.
 */
using Shared.Database.Infrastructure.Enums.Extensions;
using System;

namespace Shared.Database.Infrastructure.Enums
{
    [Flags]
    public enum SupplySystemsDb
    {
        /// <summary>
        /// A combination's number does not match any text's meaning: System1Ac230V50Hz with
        /// System3Ac400V50Hz is 1 + 8 = 9, while the text "9" belongs to 256.
        /// </summary>
        [DbString("1")]
        System1Ac230V50Hz = 1,
        [DbString("2")]
        System3Ac230V50Hz = 2,
        [DbString("3")]
        System3Ac380V50Hz = 4,
        [DbString("4")]
        System3Ac400V50Hz = 8,
        [DbString("5")]
        System3Ac415V50Hz = 16,
        [DbString("6")]
        System3Ac500V50Hz = 32,
        [DbString("7")]
        System3Ac690V50Hz = 64,
        [DbString("8")]
        System1Ac240V60Hz = 128,
        [DbString("9")]
        System3Ac240V60Hz = 256,
        [DbString("10")]
        System3Ac380V60Hz = 512,
        [DbString("11")]
        System3Ac400V60Hz = 1024,
        [DbString("12")]
        System3Ac440V60Hz = 2048,
        [DbString("13")]
        System3Ac460V60Hz = 4096,
        [DbString("14")]
        System3Ac480V60Hz = 8192,
        [DbString("15")]
        System3Ac600V60Hz = 16384,
        [DbString("16")]
        System3Ac690V60Hz = 32768,
        [DbString("17")]
        System24V_DC = 65536,
        [DbString("18")]
        System48V_DC = 131072,
        /// <summary>
        /// Declared last with bit 2^18, so it follows the members named for 60Hz rather than the
        /// other 50Hz ones.
        /// </summary>
        [DbString("19")]
        System3Ac480V50Hz = 262144
    }
}
