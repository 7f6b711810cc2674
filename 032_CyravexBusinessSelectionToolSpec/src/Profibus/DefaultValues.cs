/*
 * Profibus address bounds 1 and 125 and master address 2, also exposed as a Range that is built
 * once.
 */
namespace Cyravex.Business.SelectionTool.Specific.Profibus;

public struct DefaultValues
{
    public const int MaxAddress = 125;
    public const int MinAddress = 1;
    public static Range<int> Range => InternalRange;


    private static readonly Range<int> InternalRange = new Range<int>(MinAddress, MaxAddress);


    public struct Master
    {
        public const int Address = 2;
    }
}
