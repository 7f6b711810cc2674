/*
 * Outcomes of a device filter test: whether a device was expected, whether it was found and
 * whether it passed, plus the pass or fail results of boundary checks.
 */
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public enum DeviceFilterTestResult
    {
        None,
        DeviceIsExpectedAndOk,
        DeviceIsNotExpectedAndNoneFound,
        DeviceIsExpectedAndNotFound,
        DeviceIsExpectedAndNotOk,
        DeviceIsUnexpectedAndOk,
        DeviceIsUnexpectedAndNotOk,
        BoundaryFailCheckIsOk,
        BoundaryFailCheckIsNotOk,
        BoundaryOkCheckIsOk,
        BoundaryOkCheckIsNotOk,
    }
}
