/*
 * Names three motor types, numbered 0 to 2, with DbString texts that match the member names
 * exactly.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums
{
    public enum OtherMotorsTypesDb
    {
        [DbString("RotAsync")]
        RotAsync,
        [DbString("RotSync")]
        RotSync,
        [DbString("Linear")]
        Linear 
    }
}
