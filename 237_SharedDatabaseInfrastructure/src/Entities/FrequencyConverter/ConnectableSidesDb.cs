/*
 * Side flags with DbString texts; Left | Right combines to value 3.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

[Flags]
public enum ConnectableSidesDb
{
    [DbString("Left")] Left = 1,
    [DbString("Right")] Right = 2
}
