/*
 * Read-only holder for one accessory entry in the matrix data. Bit i in its slot and group
 * bitmasks refers to the i-th slot or group that the matrix loaded.
 */
using System.Collections;
using System.Text.RegularExpressions;

namespace Cyravex.Product.Dalrilin.Configurator.Data
{
    internal class AccessoryInfo
    {
        public AccessoryInfo(string mlfb, string norm, BitArray groups, BitArray slots, Regex parentsRegex)
        {
            Groups = groups;
            Mlfb = mlfb;
            Norm = norm;
            ParentsRegex = parentsRegex;
            Slots = slots;
        }

        public BitArray Groups { get; }

        public string Mlfb { get; }

        public string? Norm { get; }

        public Regex ParentsRegex { get; }

        public BitArray Slots { get; }
    }
}
