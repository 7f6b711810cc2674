/*
 * Carries the electrical and installation parameters that a device selection works from, as plain
 * settable properties. InitFrom copies all of them from another IDeviceSelectorInputArgs, and
 * ToString joins them into one comma-separated line.
 */
using Cyravex.Plugin.Product.LoadFeeder;

using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;

using System.Text;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Base
{
  public class BaseDeviceSelectorInputArgs : IDeviceSelectorInputArgs
  {
    public double Power
    {
      get;
      set;
    }
    public int Frequency
    {
      get;
      set;
    }
    public int ShortCircuitCurrentRating
    {
      get;
      set;
    }
    public StartType StartType
    {
      get;
      set;
    }
    public CpdOverloadProtection OverloadProtection
    {
      get;
      set;
    }
    public CpdCoordinationType CoordinationType
    {
      get;
      set;
    }
    public ControlSupplyVoltageType ControlCircuitVoltageType
    {
      get;
      set;
    }
    public double ControlCircuitVoltage
    {
      get;
      set;
    }
    public ConnectionType ConnectionType
    {
      get;
      set;
    }
    public int TemperatureInsidePanel
    {
      get; set;
    }

    /// <summary>
    /// Copies the ten properties one by one. A null source is skipped without error and leaves
    /// every current value as it was.
    /// </summary>
    public void InitFrom(IDeviceSelectorInputArgs src)
    {
      if (src != null)
      {
        Power = src.Power;
        Frequency = src.Frequency;
        ShortCircuitCurrentRating = src.ShortCircuitCurrentRating;
        StartType = src.StartType;
        OverloadProtection = src.OverloadProtection;
        CoordinationType = src.CoordinationType;
        ControlCircuitVoltageType = src.ControlCircuitVoltageType;
        ControlCircuitVoltage = src.ControlCircuitVoltage;
        ConnectionType = src.ConnectionType;
        TemperatureInsidePanel = src.TemperatureInsidePanel;
      }
    }

    /// <summary>
    /// Virtual, so derived argument types can return their own CSV row. In this class the result is
    /// null, so callers have to handle null.
    /// </summary>
    public virtual StringBuilder GetCsv()
    {
      return null;
    }

    public static StringBuilder GetCsvHeader()
    {
      return null;
    }

    /// <summary>
    /// Uses plain string concatenation, so the doubles follow the current culture. A power of 5.5
    /// prints as "Power=5,5" under a culture that uses a decimal comma.
    /// </summary>
    public override string ToString()
    {
      return "Power=" + Power + ", f=" + Frequency +
        ", SCCR=" + ShortCircuitCurrentRating +
        ", Start=" + StartType + ", Ovr=" + OverloadProtection + ", Coord=" + CoordinationType +
        ", CtrlV=" + ControlCircuitVoltageType + "/" + ControlCircuitVoltage + ", Conn=" + ConnectionType +
     ", TempIn=" + TemperatureInsidePanel;
    }
  }
}
