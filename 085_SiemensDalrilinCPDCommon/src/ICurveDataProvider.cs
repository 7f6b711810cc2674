/*
 * Supplies cable dimensioning curve data looked up by file name, by feeder device configuration
 * plus voltage, or by mlfb plus voltage, and lists every curve file name.
 */
using Siemens.Dalrilin.CableDimensioning.Calculation;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface ICurveDataProvider
    {
        CableDimensioningCurveDataArgs GetCurveData(string filename);

        CableDimensioningCurveDataArgs GetCurveData(FeederDeviceConfiguration configuration, string voltage);

        CableDimensioningCurveDataArgs GetCurveData(string mlfb, string voltage);

        IEnumerable<string> GetAllCurveFileNames();
    }
}
