/*
 * Declares the inputs a device selector needs: power, frequency, short-circuit current rating,
 * start type, overload protection and coordination type, control circuit voltage type and value,
 * connection type and temperature inside the panel. It also declares copying from another instance
 * and export as CSV.
 */
using System.Text;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Base
{
   public interface IDeviceSelectorInputArgs
   {
      double Power { get; set; }
      int Frequency { get; set; }
      int ShortCircuitCurrentRating { get; set; }

      StartType StartType { get; set; }

      CpdOverloadProtection OverloadProtection { get; set; }
      CpdCoordinationType CoordinationType { get; set; }

      ControlSupplyVoltageType ControlCircuitVoltageType { get; set; }
      double ControlCircuitVoltage { get; set; }

      ConnectionType ConnectionType { get; set; }

      int TemperatureInsidePanel { get; set; }

      void InitFrom(IDeviceSelectorInputArgs src);
      StringBuilder GetCsv();
   }
}
