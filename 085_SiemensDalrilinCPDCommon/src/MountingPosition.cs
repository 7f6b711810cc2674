/*
 * A horizontal or vertical mounting position, with None first.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum MountingPosition
    {
        None,
        Horizontal,
        Vertical
    }
}
