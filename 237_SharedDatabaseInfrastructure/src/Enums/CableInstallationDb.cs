/*
 * Cable installation choice with lower-case DbString texts fix and trailable.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

public enum CableInstallationDb
{
    [DbString("fix")] Fix,
    [DbString("trailable")] Trailable
}
