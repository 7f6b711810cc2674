/*
 * Names three levels numbered 0 to 2, so SIL3 is 2, not 3, and the default is None.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums
{
    public enum SafetyIntegratedLevelDb
    {
        [DbString("None")]
        None,
        [DbString("SIL2")]
        SIL2,
        [DbString("SIL3")]
        SIL3
    }
}
