/*
 * Two values, X 0 and Y 1, tagged with texts equal to their names.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum InterpolationTypeDb
{
    [DbString("X")] X = 0,
    [DbString("Y")] Y = 1
}
