/*
 * Tags the two movement kinds with one-letter DbString codes and fixes their numbers at 0 and 1.
 */
using System.ComponentModel.DataAnnotations;
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums
{
    public enum MovementTypeDb
    {
        [DbString("R")]
        Rotary = 0,
        [DbString("L")]
        Linear = 1
    }
}
