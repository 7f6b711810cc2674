/*
 * Holds device selection filter log text for display, filled only when the process was started
 * with the -ShowFeederConductorDetails argument.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Ui;
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.Product.Objects.Common.ViewModels;

public  class DeviceSelectionDebugInfoViewModel : PropertyChangedBase
{
   /// <summary>
   /// Static readonly, so the argument is checked once per process when the type is first used and
   /// can't change afterward.
   /// </summary>
   private static readonly bool m_ShowDeviceSelectionDebugInfo = Utility.HasCommandLineArg(@"-ShowFeederConductorDetails", false, true);
   private string m_DebugInfoTxt;

   public bool ShowDeviceSelectionDebugInfo
   {
      get
      {
         return m_ShowDeviceSelectionDebugInfo;
      }
   }

   public string DebugInfoTxt
   {
      get
      {
         return m_DebugInfoTxt;
      }
      set
      {
         SetAndNotify(ref m_DebugInfoTxt, value, nameof(DebugInfoTxt));
      }
   }

   internal void SetDebugInfoTxt(DeviceFilterLog filterLog)
   {
      if (filterLog == null)
      {
         return;
      }

      if (ShowDeviceSelectionDebugInfo == false)
      {
         return;
      }

      // On a null log, with the flag off, or with a log that has no entries and no failure
      // reasons, the previous text stays as it is.
      if (filterLog.FilterLogEntries.Count > 0 || filterLog.FailureReasons.Reasons.Count > 0)
      {
         DebugInfoTxt = filterLog.ToString();
      }
   }
}
