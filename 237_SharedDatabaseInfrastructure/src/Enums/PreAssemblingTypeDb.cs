/*
 * Names three pre-assembly options, numbered 0 to 2, with uppercase DbString texts; the default 0
 * is Preassembled.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums
{
    public enum PreAssemblingTypeDb
    {
        [DbString("PREASSEMBLED")]
        Preassembled,
        [DbString("PREASSEMBLED_SEPARATE_CONNECTOR")]
        PreassembledSeparateConnectors,
        [DbString("NO")]
        No
    }
}
