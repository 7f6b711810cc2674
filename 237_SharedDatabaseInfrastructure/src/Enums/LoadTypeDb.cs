/*
 * Load types 0 to 2; the texts C-Type and D-Type use hyphens where the names use underscores.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum LoadTypeDb
{
    [DbString("Normal")] Normal = 0,
    [DbString("C-Type")] C_Type = 1,
    [DbString("D-Type")] D_Type = 2
}
