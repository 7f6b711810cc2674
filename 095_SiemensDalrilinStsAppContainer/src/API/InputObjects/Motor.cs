/*
 * Immutable motor input held as text, where a single rating argument fills either RatedCurrent or
 * RatedPower.
 */
namespace Siemens.Dalrilin.Sts.AppContainer.API.InputObjects
{
    public class Motor
    {
        public string IsAutoSelectionWrtRatedCurrent { get; }

        public string RatedPower { get; }

        public string RatedCurrent { get; }

        public string NumberOfPoles { get; }

        public string UsedServiceFactor { get; }

        public Motor(string isAutoSelectionWrtRatedCurrent, string rating, string numberOfPoles,
            string usedServiceFactor)
        {
            IsAutoSelectionWrtRatedCurrent = isAutoSelectionWrtRatedCurrent;

            // Only the exact string "true" routes the rating to RatedCurrent. "True", "1" or null
            // all go to RatedPower, and the property not chosen stays null.
            if (isAutoSelectionWrtRatedCurrent == "true")
            {
                RatedCurrent = rating;
            }
            else
            {
                RatedPower = rating;
            }

            NumberOfPoles = numberOfPoles;
            UsedServiceFactor = usedServiceFactor;
        }
    }
}
