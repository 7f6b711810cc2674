/*
 * Motor technologies 0 to 2, tagged A, S and R.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum MotorTechnologyDb
{
    [DbString("A")] Asynchronous = 0,
    [DbString("S")] Synchron = 1,
    [DbString("R")] Reluctance = 2
}
