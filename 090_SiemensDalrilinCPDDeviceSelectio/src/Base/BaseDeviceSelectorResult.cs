/*
 * Holds the outcome of a device selection. It covers five device roles: short-circuit limiter,
 * short-circuit protection, switching, wye switching and overload protection. For each role it
 * keeps a copied candidate list and exposes the first entry as the chosen device. It also keeps
 * the feeder table row and the rated and overload currents. The SetAll methods are the only code
 * here that changes a chosen device, and the constructor goes through them too. HasSameDevices
 * compares two results role by role by article number and then checks the feeder's fuse data.
 * ToString and GetAllMlfbsString render the selection as text.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.DeviceData;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Base
{
  /// <summary>
  /// Both constructors are protected, so instances come only from derived result types.
  /// </summary>
  public class BaseDeviceSelectorResult : IDeviceSelectorResult
  {
    protected BaseDeviceSelectorResult()
    {
    }

    /// <summary>
    /// Wraps each device in a one-element list. A null argument gives a list that holds null, so
    /// that role's chosen device is null even though its list has one entry.
    /// </summary>
    protected BaseDeviceSelectorResult(bool feederButNoDevicesFound,
      ComplementedMlfb shortCircuitLimiterMlfb, ComplementedMlfb shortCircuitProtectionMlfb, ComplementedMlfb switchingMlfb, ComplementedMlfb switchingWyeMlfb, ComplementedMlfb overloadProtectionMlfb)
    {
      FeederButNoDevicesFound = feederButNoDevicesFound;
      SetAllShortCircuitLimiterMlfbs(new List<ComplementedMlfb> { shortCircuitLimiterMlfb });
      SetAllShortCircuitProtectionMlfbs(new List<ComplementedMlfb> { shortCircuitProtectionMlfb });
      SetAllSwitchingMlfbs(new List<ComplementedMlfb> { switchingMlfb });
      SetAllSwitchingWyeMlfbs(new List<ComplementedMlfb> { switchingWyeMlfb });
      SetAllOverloadProtectionMlfbs(new List<ComplementedMlfb> { overloadProtectionMlfb });
    }

    private IList<ComplementedMlfb> m_AllShortCircuitLimiterMlfbs
    {
      get;
      set;
    }

    private IList<ComplementedMlfb> m_AllShortCircuitProtectionMlfbs
    {
      get;
      set;
    }

    private IList<ComplementedMlfb> m_AllSwitchingMlfbs
    {
      get;
      set;
    }

    private IList<ComplementedMlfb> m_AllSwitchingWyeMlfbs
    {
      get;
      set;
    }

    private IList<ComplementedMlfb> m_AllOverloadProtectionMlfbs
    {
      get;
      set;
    }

    public bool FeederButNoDevicesFound
    {
      get;
      set;
    }

    /// <summary>
    /// The chosen device for each role is set only through the matching SetAll method, which keeps
    /// it equal to the first entry of that role's list.
    /// </summary>
    public ComplementedMlfb ShortCircuitLimiterMlfb
    {
      get;
      private set;
    }

    public ComplementedMlfb ShortCircuitProtectionMlfb
    {
      get;
      private set;
    }

    public ComplementedMlfb SwitchingMlfb
    {
      get;
      private set;
    }

    public ComplementedMlfb SwitchingWyeMlfb
    {
      get;
      private set;
    }

    public ComplementedMlfb OverloadProtectionMlfb
    {
      get;
      private set;
    }

    public bool UsesAlternativeConnectionTypes
    {
      get;
      set;
    }

    /// <summary>
    /// Joins the article numbers of the limiter, protection, switching and overload devices with
    /// semicolons, then adds the feeder's coordination type and a trailing semicolon. A missing
    /// device or feeder leaves an empty field, as in "A;;B;C;Type1;".
    /// </summary>
    public string GetAllMlfbsString()
    {
      return $"{ShortCircuitLimiterMlfb?.ArticleMlfb};{ShortCircuitProtectionMlfb?.ArticleMlfb};{SwitchingMlfb?.ArticleMlfb};{OverloadProtectionMlfb?.ArticleMlfb};{Feeder?.CoordinationType};";
    }

    /// <summary>
    /// Current value of feeder (for 230V or 115V alternative). In A.
    /// </summary>
    public double RatedCurrent
    {
      get;
      set;
    }

    /// <summary>
    /// Overload overload setting lower current
    /// </summary>
    public double OverloadSettingLowerCurrent
    {
      get;
      set;
    }

    /// <summary>
    /// Overload overload setting upper current
    /// </summary>
    public double OverloadSettingUpperCurrent
    {
      get;
      set;
    }

    /// <summary>
    /// Start type
    /// </summary>
    public Cyravex.Plugin.Product.LoadFeeder.StartType StartType
    {
      get;
      set;
    }

    /// <summary>
    /// What aggregator device (even if fake one)
    /// </summary>
    public BaseMasterTableElement Feeder
    {
      get;
      set;
    }

    /// <summary>
    /// Copies the list so later changes by the caller do not reach this result, then takes element
    /// 0, or null when the list is empty. A null list makes the List constructor throw. The four
    /// setters below follow the same pattern.
    /// </summary>
    public void SetAllShortCircuitLimiterMlfbs(IList<ComplementedMlfb> complementedMlfbs)
    {
      m_AllShortCircuitLimiterMlfbs = new List<ComplementedMlfb>(complementedMlfbs);
      ShortCircuitLimiterMlfb = null;
      if (m_AllShortCircuitLimiterMlfbs.Count > 0)
      {
        ShortCircuitLimiterMlfb = m_AllShortCircuitLimiterMlfbs[0];
      }
    }

    public void SetAllShortCircuitProtectionMlfbs(IList<ComplementedMlfb> complementedMlfbs)
    {
      m_AllShortCircuitProtectionMlfbs = new List<ComplementedMlfb>(complementedMlfbs);
      ShortCircuitProtectionMlfb = null;
      if (m_AllShortCircuitProtectionMlfbs.Count > 0)
      {
        ShortCircuitProtectionMlfb = m_AllShortCircuitProtectionMlfbs[0];
      }
    }

    public void SetAllSwitchingMlfbs(IList<ComplementedMlfb> complementedMlfbs)
    {
      m_AllSwitchingMlfbs = new List<ComplementedMlfb>(complementedMlfbs);
      SwitchingMlfb = null;
      if (m_AllSwitchingMlfbs.Count > 0)
      {
        SwitchingMlfb = m_AllSwitchingMlfbs[0];
      }
    }

    public void SetAllSwitchingWyeMlfbs(IList<ComplementedMlfb> complementedMlfbs)
    {
      m_AllSwitchingWyeMlfbs = new List<ComplementedMlfb>(complementedMlfbs);
      SwitchingWyeMlfb = null;
      if (m_AllSwitchingWyeMlfbs.Count > 0)
      {
        SwitchingWyeMlfb = m_AllSwitchingWyeMlfbs[0];
      }
    }

    public void SetAllOverloadProtectionMlfbs(IList<ComplementedMlfb> complementedMlfbs)
    {
      m_AllOverloadProtectionMlfbs = new List<ComplementedMlfb>(complementedMlfbs);
      OverloadProtectionMlfb = null;
      if (m_AllOverloadProtectionMlfbs.Count > 0)
      {
        OverloadProtectionMlfb = m_AllOverloadProtectionMlfbs[0];
      }
    }

    /// <summary>
    /// A null comparand returns false before any check runs. Otherwise each per-role check is ANDed
    /// into ret, and since &amp;= does not short-circuit, every check runs even after one fails.
    /// One mismatch makes the whole result false.
    /// </summary>
    public bool HasSameDevices(IDeviceSelectorResult cmp)
    {
      bool ret = true;
      if (cmp == null)
      {
        return false;
      }

      ret &= HasSameShortCircuitProtectionLimiterDevice(cmp);
      ret &= HasSameShortCircuitProtectionDevice(cmp);
      ret &= HasSameSwitchingDevice(cmp);
      ret &= HasSameSwitchingWyeDevice(cmp);
      ret &= HasSameOverloadProtectionDevice(cmp);
      ret &= HasSameFuseDevice(cmp);

      return ret;
    }

    /// <summary>
    /// Reads the overload range, fuse current, SCCR, coordination type and feeder number from
    /// Feeder. It then adds a "label=article" part for each device whose article number is
    /// non-empty, and the wye switching device is not included. For example, a 1.1 to 1.6 A range
    /// starts the text as "current range: 1.1-1.6: ".
    /// </summary>
    public override string ToString()
    {
      double minCurrent = Feeder.OverloadSettingLowerCurrent;
      double maxCurrent = Feeder.OverloadSettingUpperCurrent;

      // The invariant culture keeps a dot as the decimal separator on any machine locale.
      string fuseIn = Feeder.FuseRatedCurrent.ToString(System.Globalization.CultureInfo.InvariantCulture);

      int secRating = Feeder.ShortCircuitCurrentRating;

      CpdCoordinationType ct = Feeder.CoordinationType;

      string ret = string.Format(System.Globalization.CultureInfo.InvariantCulture, "current range: {0:F1}-{1:F1}: ", minCurrent, maxCurrent);
      if (ShortCircuitProtectionMlfb != null && !string.IsNullOrEmpty(ShortCircuitProtectionMlfb.ArticleMlfb))
      {
        ret += "  CB=" + ShortCircuitProtectionMlfb.ArticleMlfb;
      }

      if (ShortCircuitLimiterMlfb != null && !string.IsNullOrEmpty(ShortCircuitLimiterMlfb.ArticleMlfb))
      {
        ret += "  Lim=" + ShortCircuitLimiterMlfb.ArticleMlfb;
      }

      if (SwitchingMlfb != null && !string.IsNullOrEmpty(SwitchingMlfb.ArticleMlfb))
      {
        ret += "  C=" + SwitchingMlfb.ArticleMlfb;
      }

      if (OverloadProtectionMlfb != null && !string.IsNullOrEmpty(OverloadProtectionMlfb.ArticleMlfb))
      {
        ret += "  OVL=" + OverloadProtectionMlfb.ArticleMlfb;
      }

      ret += "  FuseIn=" + fuseIn;
      ret += "  SCCR=" + secRating;
      ret += "  CoordType=" + ct;

      ret += "  FeederNumber=" + Feeder.FeederNumber;

      return ret;
    }

    /// <summary>
    /// The fuses count as equal only when both feeders agree on rated current (compared exactly
    /// with Equals), operating class and voltage.
    /// </summary>
    private bool HasSameFuseDevice(IDeviceSelectorResult cmp)
    {
      if (!(Feeder.FuseRatedCurrent.Equals(cmp.Feeder.FuseRatedCurrent)) ||
              Feeder.FuseOperatingClass != cmp.Feeder.FuseOperatingClass ||
              Feeder.FuseVoltage != cmp.Feeder.FuseVoltage)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// A device counts as present only when both the MLFB object and its article string are
    /// non-null. Two results that both lack the device match. Two present devices match when their
    /// article strings are equal under invariant culture, ignoring case.
    /// </summary>
    private bool HasSameOverloadProtectionDevice(IDeviceSelectorResult cmp)
    {
      bool srcHasDevice = OverloadProtectionMlfb != null && OverloadProtectionMlfb.ArticleMlfb != null;
      bool cmpHasDevice = cmp.OverloadProtectionMlfb != null && cmp.OverloadProtectionMlfb.ArticleMlfb != null;

      if (srcHasDevice != cmpHasDevice)
      {
        return false;
      }

      if (srcHasDevice && !OverloadProtectionMlfb.ArticleMlfb.Equals(cmp.OverloadProtectionMlfb.ArticleMlfb, StringComparison.InvariantCultureIgnoreCase))
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Uses the same presence-then-article rule as the overload check.
    /// </summary>
    private bool HasSameSwitchingWyeDevice(IDeviceSelectorResult cmp)
    {
      bool srcHasDevice = SwitchingWyeMlfb != null && SwitchingWyeMlfb.ArticleMlfb != null;
      bool cmpHasDevice = cmp.SwitchingWyeMlfb != null && cmp.SwitchingWyeMlfb.ArticleMlfb != null;

      if (srcHasDevice != cmpHasDevice)
      {
        return false;
      }

      if (srcHasDevice && !SwitchingWyeMlfb.ArticleMlfb.Equals(cmp.SwitchingWyeMlfb.ArticleMlfb, StringComparison.InvariantCultureIgnoreCase))
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Uses the same presence-then-article rule as the overload check.
    /// </summary>
    private bool HasSameSwitchingDevice(IDeviceSelectorResult cmp)
    {
      bool srcHasDevice = SwitchingMlfb != null && SwitchingMlfb.ArticleMlfb != null;
      bool cmpHasDevice = cmp.SwitchingMlfb != null && cmp.SwitchingMlfb.ArticleMlfb != null;

      if (srcHasDevice != cmpHasDevice)
      {
        return false;
      }

      if (srcHasDevice && !SwitchingMlfb.ArticleMlfb.Equals(cmp.SwitchingMlfb.ArticleMlfb, StringComparison.InvariantCultureIgnoreCase))
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Uses the same presence-then-article rule as the overload check.
    /// </summary>
    private bool HasSameShortCircuitProtectionDevice(IDeviceSelectorResult cmp)
    {
      bool srcHasDevice = ShortCircuitProtectionMlfb != null && ShortCircuitProtectionMlfb.ArticleMlfb != null;
      bool cmpHasDevice = cmp.ShortCircuitProtectionMlfb != null && cmp.ShortCircuitProtectionMlfb.ArticleMlfb != null;

      if (srcHasDevice != cmpHasDevice)
      {
        return false;
      }

      if (srcHasDevice && !ShortCircuitProtectionMlfb.ArticleMlfb.Equals(cmp.ShortCircuitProtectionMlfb.ArticleMlfb, StringComparison.InvariantCultureIgnoreCase))
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Uses the same presence-then-article rule as the overload check.
    /// </summary>
    private bool HasSameShortCircuitProtectionLimiterDevice(IDeviceSelectorResult cmp)
    {
      bool srcHasDevice = ShortCircuitLimiterMlfb != null && ShortCircuitLimiterMlfb.ArticleMlfb != null;
      bool cmpHasDevice = cmp.ShortCircuitLimiterMlfb != null && cmp.ShortCircuitLimiterMlfb.ArticleMlfb != null;

      if (srcHasDevice != cmpHasDevice)
      {
        return false;
      }

      if (srcHasDevice && !ShortCircuitLimiterMlfb.ArticleMlfb.Equals(cmp.ShortCircuitLimiterMlfb.ArticleMlfb, StringComparison.InvariantCultureIgnoreCase))
      {
        return false;
      }

      return true;
    }
  }
}
