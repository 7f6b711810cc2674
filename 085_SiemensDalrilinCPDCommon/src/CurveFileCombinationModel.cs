/*
 * Pairs a curve file name with the device configuration parsed from it and the file's JSON text.
 */
namespace Siemens.Dalrilin.CPD.Common;

internal class CurveFileCombinationModel
{
    public string FileName { get; set; }

    public FeederDeviceConfiguration Configuration { get; set; }

    public string JSON { get; set; }
}
