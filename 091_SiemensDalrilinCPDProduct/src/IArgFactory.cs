/*
 * Contract for factories that build IEC cable dimensioning arguments and expose the device
 * configuration and the curve data validation those arguments use.
 */
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product;

internal interface IArgFactory
{
    CurveDataValidator CurveDataValidator { get; }

    bool IsCurveDataMissing { get; }

    bool CurveDataIsValid { get; }

    FeederDeviceConfiguration Configuration { get; }

    CableDimensioningArgsIec GetArgs();

    void LogConfiguration();
}
