/*
 * Plain data for one selected power socket, from the Mlfb string, rated current and voltage to
 * poles, standard and text attributes; nothing is checked, and strings stay null until set.
 */
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;

namespace Siemens.Dalrilin.CPD.Common.Models;

public class PowerSocketProperties : IPowerSocketProperties
{
    public string Mlfb { get; set; }
    public double RatedCurrent { get; set; }
    public double Voltage { get; set; }
    public Poles Pole { get; set; }
    public PowerSocketStandard PowerSocketStandard { get; set; }
    public string Color { get; set; }
    public string Protection { get; set; }
    public string Cover { get; set; }
    public string Version { get; set; }
}
