/*
 * Declares the outcome of selecting one feeder. For each device role (short-circuit limiter,
 * short-circuit protection, switching, wye switching and overload protection) it exposes a single
 * ComplementedMlfb getter, but the matching SetAll method takes a whole list. How a list becomes
 * the single value is left to the implementation. The result also carries the overload setting
 * range, the rated current, the start type and the feeder element. HasSameDevices compares the
 * devices with those of another result.
 */
using System.Collections.Generic;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.DeviceSelection.DeviceData;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Base
{
   public interface IDeviceSelectorResult
   {
      bool FeederButNoDevicesFound { get; set; }

      ComplementedMlfb ShortCircuitLimiterMlfb { get; }
      ComplementedMlfb ShortCircuitProtectionMlfb { get; }
      ComplementedMlfb SwitchingMlfb { get; }
      ComplementedMlfb SwitchingWyeMlfb { get; }
      ComplementedMlfb OverloadProtectionMlfb { get; }
      bool UsesAlternativeConnectionTypes { get; set; }

      void SetAllShortCircuitLimiterMlfbs(IList<ComplementedMlfb> complementedMlfbs);
      void SetAllShortCircuitProtectionMlfbs(IList<ComplementedMlfb> complementedMlfbs);
      void SetAllSwitchingMlfbs(IList<ComplementedMlfb> complementedMlfbs);
      void SetAllSwitchingWyeMlfbs(IList<ComplementedMlfb> complementedMlfbs);
      void SetAllOverloadProtectionMlfbs(IList<ComplementedMlfb> complementedMlfbs);

      double OverloadSettingLowerCurrent { get; set; }
      double OverloadSettingUpperCurrent { get; set; }
      double RatedCurrent { get; set; }
      StartType StartType { get; set; }

      BaseMasterTableElement Feeder { get; set; }

      bool HasSameDevices(IDeviceSelectorResult cmp);
   }
}
