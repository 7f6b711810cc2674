/*
 * Holds one shared pipe-character constant; being const, its value compiles into every caller.
 */
namespace Shared.Database.Infrastructure.Enums.Extensions
{
    public static class EnumConstants
    {
        public const char Separator = '|';
    }
}
