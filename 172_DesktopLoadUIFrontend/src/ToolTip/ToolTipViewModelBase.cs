/*
 * Base for view models that keep tooltip metadata per field key and rebuild a field's tooltip when
 * its display unit changes, through abstract hooks each subclass implements.
 */
using System.Collections.Generic;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Desktop.Common.UI.Mvvm;

namespace Desktop.Load.UI.Frontend.ToolTip
{
    public abstract class ToolTipViewModelBase : ValidatableBase
    {
        protected Dictionary<string, ToolTipInfo> ToolTipInfos = new Dictionary<string, ToolTipInfo>();

        protected abstract void InitToolTip();

        protected abstract void UpdateToolTips();

        protected abstract void UpdateToolTips(string key);

        protected abstract void SaveUnits();

        /// <summary>
        /// The order matters: the entry's unit is changed first so the rebuilt tooltip uses it, and
        /// only then are the units saved.
        /// </summary>
        protected void OnUnitChanged(string key, UnitId value)
        {
            UpdateTargetUnit(key, value);
            UpdateToolTips(key);
            SaveUnits();
        }

        protected ToolTipInfo GetToolTipInfo(string key)
        {
            ToolTipInfos.TryGetValue(key, out var tooltipInfo);
            return tooltipInfo;
        }

        /// <summary>
        /// Unknown keys are ignored, and no entry is added.
        /// </summary>
        protected void UpdateTargetUnit(string key, UnitId unit)
        {
            ToolTipInfos.TryGetValue(key, out var tooltipInfo);

            if (tooltipInfo != null)
            {
                tooltipInfo.TargetUnit = unit;
            }
        }
    }
}
