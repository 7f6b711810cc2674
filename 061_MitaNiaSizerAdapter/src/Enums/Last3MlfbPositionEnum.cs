/*
 * Gives names to the four integer values 13 through 16.
 */
namespace MitaNia.SizerAdapter.Enums
{
    public enum Last3MlfbPositionEnum
    {
        IN_WINDING = 13,
        IN_BAUFORM = 14,
        IN_MOTORSCHUTZ = 15,
        IN_KLK_LAGE = 16
    }
}
