/*
 * Extends the cable dimensioning settings with disclaimer flags for project and session scope, one
 * pair each for IEC and UL, plus InitValues.
 */
using Siemens.Dalrilin.CableDimensioning.Common;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface ICpdUserSettings : ICableDimensioningSettings
    {
        bool WasDisclaimerShownForProject { get; set; }

        bool WasDisclaimerShownInSession { get; set; }

        bool WasDisclaimerShownForProjectUl { get; set; }

        bool WasDisclaimerShownInSessionUl { get; set; }

        void InitValues();
    }
}
