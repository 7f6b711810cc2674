/*
 * Holds a single public static read-only eight-byte array, filled with zeros.
 */
namespace Shared.Axis.Infrastructure.Interfaces;

public static class Magnet
{
    public static readonly byte[] Component_Magnet =
    [
        0, 0, 0, 0, 0, 0, 0, 0
    ];
}
