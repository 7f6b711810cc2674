/*
 * Holds the data of a Sinamics load; Voltage, Frequency and SinamicsType are marked
 * DeviceSelectionRelevant.
 */
using Siemens.Dalrilin.CPD.Common.Attributes;

namespace Siemens.Dalrilin.CPD.Common.Models;

public class SinamicsLoadModel
{
    public string Name { get; set; }
    public string NameOfSeries { get; set; }
    [DeviceSelectionRelevant]
    public double Voltage { get; set; }
    [DeviceSelectionRelevant]
    public int Frequency { get; set; }
    [DeviceSelectionRelevant]
    public string SinamicsType  { get; set; }
    public double LineSideCurrentFromOcpd { get; set; }
    public double CalcRatedCurrentOfVfd { get; set; }
    /// <summary>
    /// Derived and not stored: 1.25 times the line-side current, so 40 A gives 50 A.
    /// </summary>
    public double CurrentForCabledimVfd => LineSideCurrentFromOcpd * 1.25;
}
