/*
 * Generations whose DbString texts are 2 and 3, while the enum values are 0 and 1.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;

public enum CuGenerationDb
{
    [DbString("2")] Gen2,
    [DbString("3")] Gen3
}
