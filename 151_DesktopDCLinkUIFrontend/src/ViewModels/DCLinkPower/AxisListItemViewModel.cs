/*
 * Holds the display state of one axis in the power view: checkbox states, chart bounds and curves,
 * cycle timing and a set of numeric power outputs. Each Show flag is computed on read from those
 * outputs and hides a value that is missing or effectively zero. ShowTooltip is true when any of
 * the five value flags is true. The numeric output properties are plain auto-properties that raise
 * no change notification, so bindings on the flags derived from them are not notified when those
 * properties are set.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Cyravex.Base.Ui.Controls;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Significance;

namespace Desktop.DCLink.UI.Frontend.ViewModels.DCLinkPower
{
    public class AxisListItemViewModel : BindableBase
    {
        #region Building Blocks

        /// <summary>
        /// Set once by the constructor and used to translate the fallback text of MotorOrderNumber.
        /// </summary>
        internal ISizerGlobalization Globalization { get; }
        internal CultureInfo Culture { get; }
        #endregion

        #region Backing Fields
        private string _axisId;
        /// <summary>
        /// Default text id. The TextId setter changes it without raising change notification.
        /// </summary>
        private string _textId = "ID_Power_P";
        private bool _isDetailsPaneVisible;
        private bool _isPowerAxisChecked;
        private bool _isContinuousPowerChecked;
        private bool _isMaxPowerChecked;
        private bool _isPowerSelectionEnabled;
        private bool _isCheckboxVisible;
        private double _globalCycleTime;
        private double _cycleLength;
        private double _chartMaxY;
        private double _chartMinY;
        private string _axisName;
        private ObservableCollection<PointSeries> _curves;
        private string _motorOrderNumber;
        private string _regenerativeMaxPowerInfo;

        #endregion

        /// <summary>
        /// Both arguments are stored for MotorOrderNumber's fallback text. No null check is made.
        /// </summary>
        public AxisListItemViewModel(ISizerGlobalization globalization, CultureInfo culture)
        {
            Globalization = globalization;
            Culture = culture;
        }
        #region Properties
        public string AxisId
        {
            get { return _axisId; }
            set { SetProperty(ref _axisId, value, () => AxisId); }
        }

        public bool IsDetailsPaneVisibile
        {
            get { return _isDetailsPaneVisible; }
            set { SetProperty(ref _isDetailsPaneVisible, value, () => IsDetailsPaneVisibile); }
        }

        public bool IsPowerAxisChecked
        {
            get { return _isPowerAxisChecked; }
            set { SetProperty(ref _isPowerAxisChecked, value, () => IsPowerAxisChecked); }
        }

        public bool IsContinuousPowerChecked
        {
            get { return _isContinuousPowerChecked; }
            set { SetProperty(ref _isContinuousPowerChecked, value, () => IsContinuousPowerChecked); }
        }

        public bool IsMaxPowerChecked
        {
            get { return _isMaxPowerChecked; }
            set { SetProperty(ref _isMaxPowerChecked, value, () => IsMaxPowerChecked); }
        }

        public bool IsPowerSelectionEnabled
        {
            get { return _isPowerSelectionEnabled; }
            set { SetProperty(ref _isPowerSelectionEnabled, value, () => IsPowerSelectionEnabled); }
        }

        public bool IsCheckboxVisible
        {
            get { return _isCheckboxVisible; }
            set { SetProperty(ref _isCheckboxVisible, value, () => IsCheckboxVisible); }
        }

        public double GlobalCycleTime
        {
            get { return _globalCycleTime; }
            set { SetProperty(ref _globalCycleTime, value, () => GlobalCycleTime); }
        }

        public double CycleLength
        {
            get { return _cycleLength; }
            set { SetProperty(ref _cycleLength, value, () => CycleLength); }
        }

        public double ChartMaxY
        {
            get { return _chartMaxY; }
            set { SetProperty(ref _chartMaxY, value, () => ChartMaxY); }
        }

        public double ChartMinY
        {
            get { return _chartMinY; }
            set { SetProperty(ref _chartMinY, value, () => ChartMinY); }
        }

        public string AxisName
        {
            get { return _axisName; }
            set { SetProperty(ref _axisName, value, () => AxisName); }
        }

        public NumericOutputValue ContinuousPower { get; set; }

        public NumericOutputValue MaxPower { get; set; }

        public NumericOutputValue RegenerativeContinuousPower { get; set; }
        
        /// <summary>
        /// Hidden when the value is missing or zero within the tolerance of Siemens.Sizer.Significance.Compare.Double.
        /// </summary>
        public bool ShowRegenerativeContinuousPower
        {
            get
            {
                return RegenerativeContinuousPower?.DomainValue != null && 
                       !Siemens.Sizer.Significance.Compare.Double.IsEqual(RegenerativeContinuousPower.DomainValue.Value, 0);
            }
        }

        public NumericOutputValue RegenerativeMaxPower { get; set; }

        public bool ShowRegenerativeMaxPower
        {
            get
            {
                // Regenerative maximum power is also hidden when it equals the ramp-down value. A
                // missing ramp-down is compared as 0, a case the previous check already excludes.
                // Example: regenerative 12 with ramp-down 12 is hidden, while 12 with ramp-down 10
                // is shown.
                return RegenerativeMaxPower?.DomainValue != null &&
                       !Siemens.Sizer.Significance.Compare.Double.IsEqual(RegenerativeMaxPower.DomainValue.Value, 0) &&
                       !Siemens.Sizer.Significance.Compare.Double.IsEqual(RegenerativeMaxPower.DomainValue.Value, MaxInfeedPowerRampDown?.DomainValue?.Value ?? 0);
            }
        }

        public NumericOutputValue EmergencyMaxPower { get; set; }

        public NumericOutputValue MaxInfeedPowerRampUp { get; set; }

        public bool ShowMaxPowerRampUp
        {
            get
            {
                // Hidden when the value is null or equal to zero within the Compare.Double
                // tolerance.
                return MaxInfeedPowerRampUp?.DomainValue != null &&
                       !Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxInfeedPowerRampUp.DomainValue.Value, 0);
            }
        }

        public NumericOutputValue MaxInfeedPowerRampDown { get; set; }

        public bool ShowMaxPowerRampDown
        {
            get
            {
                // Hidden when the value is null or equal to zero within the Compare.Double
                // tolerance.
                return MaxInfeedPowerRampDown?.DomainValue != null &&
                       !Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxInfeedPowerRampDown.DomainValue.Value, 0);
            }
        }

        public bool ShowEmergencyMaxPower
        {
            get
            {
                // Hidden when the value is null or equal to zero within the Compare.Double
                // tolerance.
                return EmergencyMaxPower?.DomainValue != null &&
                       !Siemens.Sizer.Significance.Compare.Double.IsEqual(EmergencyMaxPower.DomainValue.Value, 0);
            }
        }

        public NumericOutputValue ContinuousMechanicalPower { get; set; }

        public NumericOutputValue CycleTime { get; set; }

        public string MotorOrderNumber
        {
            get
            {
                // A null or empty order number reads back as the translated ID_NotAvailable text
                // in the stored culture. The setter stores the raw value and raises no
                // notification.
                return string.IsNullOrEmpty(_motorOrderNumber) ? Globalization.GetTranslatedText("ID_NotAvailable", Culture, true) : _motorOrderNumber;
            }

            set { _motorOrderNumber = value; }
        }

        public ObservableCollection<PointSeries> Curves
        {
            get { return _curves; }
            set { SetProperty(ref _curves, value, () => Curves); }
        }

        public string TextId
        {
            get { return _textId; }
            set { _textId = value; }
        }

        /// <summary>
        /// Computed on read from RegenerativeMaxPowerInfo. That property's setter raises no
        /// notification for this flag.
        /// </summary>
        public bool ShowRegenerativeMaxPowerInfo { get { return !string.IsNullOrWhiteSpace(RegenerativeMaxPowerInfo); } }

        public string RegenerativeMaxPowerInfo
        {
            get { return _regenerativeMaxPowerInfo; }
            set { SetProperty(ref _regenerativeMaxPowerInfo, value, () => RegenerativeMaxPowerInfo); }
        }

        /// <summary>
        /// Combines the five value flags only. ShowRegenerativeMaxPowerInfo is not part of it.
        /// </summary>
        public bool ShowTooltip => ShowRegenerativeContinuousPower ||
                                   ShowRegenerativeMaxPower ||
                                   ShowEmergencyMaxPower ||
                                   ShowMaxPowerRampUp ||
                                   ShowMaxPowerRampDown;

        #endregion
    }
}
