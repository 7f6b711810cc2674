/*
 * Relative starting current limits from 150 to 800 in steps of 50, numbered as ordinals.
 */
namespace Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums
{
    public enum RelativeStartingCurrentLimit
    {
        /// <summary>
        /// The stored value is an index, and the figure is 150 + 50 × value. For example,
        /// RelativeStartingCurrent_400 = 5 gives 150 + 250 = 400.
        /// </summary>
        RelativeStartingCurrent_150 = 0,
        RelativeStartingCurrent_200 = 1,
        RelativeStartingCurrent_250 = 2,
        RelativeStartingCurrent_300 = 3,
        RelativeStartingCurrent_350 = 4,
        RelativeStartingCurrent_400 = 5,
        RelativeStartingCurrent_450 = 6,
        RelativeStartingCurrent_500 = 7,
        RelativeStartingCurrent_550 = 8,
        RelativeStartingCurrent_600 = 9,
        RelativeStartingCurrent_650 = 10,
        RelativeStartingCurrent_700 = 11,
        RelativeStartingCurrent_750 = 12,
        RelativeStartingCurrent_800 = 13,
    }
}
