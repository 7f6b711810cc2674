/*
 * Immutable holder for three additional-function inputs kept as raw strings;
 * AppInterface.InputAdditionalFunctions reads only OverloadProtection from it.
 */
namespace Siemens.Dalrilin.Sts.AppContainer.API.InputObjects
{
    public class AdditionalFunctions
    {
        public string OverloadProtection { get; }
        public string NumberOfStarts { get; }
        public string OnPeriod { get; }

        public AdditionalFunctions(string overloadProtection, string numberOfStarts, string onPeriod)
        {
            OverloadProtection = overloadProtection;
            NumberOfStarts = numberOfStarts;
            OnPeriod = onPeriod;
        }

    }
}
