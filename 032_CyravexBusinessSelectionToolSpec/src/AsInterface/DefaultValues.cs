/*
 * Holds the lowest (1) and highest (31) address value as compile-time constants.
 */
namespace Cyravex.Business.SelectionTool.Specific.AsInterface;

public struct DefaultValues
{
    public const int MaxAddress = 31;

    public const int MinAddress = 1;
}
