/*
 * Holds the maximum width, height and depth allowed for a single-axis arrangement, with their
 * validity flags, tooltips and displayed significant digits. Values set through the bindable
 * properties are pushed to the arrangement controller. RefreshLimits pulls the controller's
 * current limits back without going through those setters, then recomputes significance, validity
 * and tooltips. The owning arrangement view model calls RefreshLimits when the controller reports
 * changed limits.
 */
using System;
using Desktop.Common.UI.Frontend;
using Desktop.DCLink.UI.Backend.Arrangement;
using Microsoft.Practices.Prism.Mvvm;
using Siemens.Sizer.Significance;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System.Globalization;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement
{
    public class SingleAxisDimensionSpecificationViewModel : BindableBase, IViewModel
    {
        protected readonly ISizerGlobalization _globalization;
        protected readonly IArrangementController _arrangementController;
        private double? _maxWidth;
        private string _maxWidthTooltip;
        private bool _isMaxWidthValid;
        private double? _maxHeight;
        private string _maxHeightTooltip;
        private bool _isMaxHeightValid;
        private double? _maxDepth;
        private string _maxDepthTooltip;
        private bool _isMaxDepthValid;
        private byte _maxWidthSignificance;
        private byte _maxHeightSignificance;
        private byte _maxDepthSignificance;

        /// <summary>
        /// The controller is called even when SetProperty finds the value unchanged, so every
        /// assignment reaches it.
        /// </summary>
        public double? MaxWidth
        {
            get => _maxWidth;
            set
            {
                SetProperty(ref _maxWidth, value);
                _arrangementController.SetMaxWidth(value);
            }
        }

        public string MaxWidthTooltip
        {
            get => _maxWidthTooltip;
            set => SetProperty(ref _maxWidthTooltip, value);
        }

        public bool IsMaxWidthValid
        {
            get => _isMaxWidthValid;
            set => SetProperty(ref _isMaxWidthValid, value);
        }

        public double? MaxHeight
        {
            get => _maxHeight;
            set
            {
                SetProperty(ref _maxHeight, value);
                _arrangementController?.SetMaxHeight(value);
            }
        }

        public string MaxHeightTooltip
        {
            get => _maxHeightTooltip;
            set => SetProperty(ref _maxHeightTooltip, value);
        }

        public bool IsMaxHeightValid
        {
            get => _isMaxHeightValid;
            set => SetProperty(ref _isMaxHeightValid, value);
        }

        public double? MaxDepth
        {
            get => _maxDepth;
            set
            {
                SetProperty(ref _maxDepth, value);
                _arrangementController?.SetMaxDepth(value);
            }
        }

        public string MaxDepthTooltip
        {
            get => _maxDepthTooltip;
            set => SetProperty(ref _maxDepthTooltip, value);
        }

        public bool IsMaxDepthValid
        {
            get => _isMaxDepthValid;
            set => SetProperty(ref _isMaxDepthValid, value);
        }

        public byte MaxWidthSignificance
        {
            get => _maxWidthSignificance;
            set => SetProperty(ref _maxWidthSignificance, value);
        }

        public byte MaxHeightSignificance
        {
            get => _maxHeightSignificance;
            set => SetProperty(ref _maxHeightSignificance, value);
        }

        public byte MaxDepthSignificance
        {
            get => _maxDepthSignificance;
            set => SetProperty(ref _maxDepthSignificance, value);
        }

        public SingleAxisDimensionSpecificationViewModel(ISizerGlobalization globalization, IArrangementController arrangementController)
        {
            _globalization = globalization;
            _arrangementController = arrangementController;

            MaxDepthTooltip = string.Empty;
            MaxHeightTooltip = string.Empty;
            MaxWidthTooltip = string.Empty;
            // Three digits is also the floor that RefreshLimits applies, so the display starts at
            // the same precision it can never drop below.
            MaxHeightSignificance = 3;
            MaxWidthSignificance = 3;
            MaxDepthSignificance = 3;
        }

        public void Deinitialize()
        {
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// Call order inside matters: the values are stored first, so that the significance,
        /// validity and tooltips computed afterwards use the new limits.
        /// </summary>
        internal void RefreshLimits()
        {
            // Backing fields are written directly so the setters don't send the same values back
            // to the controller through SetMax*. The PropertyChanged notifications are raised by
            // hand below for that reason.
            _maxWidth = _arrangementController.MaxWidth;
            _maxHeight = _arrangementController.MaxHeight;
            _maxDepth = _arrangementController.MaxDepth;
            // Each limit is formatted with "F" in the current culture, and a null limit formats as
            // an empty string. Math.Max keeps at least 3 digits: a count of 2 becomes 3, while 5
            // stays 5.
            MaxWidthSignificance = Math.Max(Siemens.Sizer.Significance.Significance.GetSigDigits($"{_maxWidth:F}"), (byte) 3);
            MaxHeightSignificance = Math.Max(Siemens.Sizer.Significance.Significance.GetSigDigits($"{_maxHeight:F}"), (byte) 3);
            MaxDepthSignificance = Math.Max(Siemens.Sizer.Significance.Significance.GetSigDigits($"{_maxDepth:F}"), (byte) 3);
            OnPropertyChanged(nameof(MaxWidth));
            OnPropertyChanged(nameof(MaxHeight));
            OnPropertyChanged(nameof(MaxDepth));

            // A missing limit counts as valid; a present one is judged by
            // CalculationHelpers.IsParameterValid.
            IsMaxDepthValid = !MaxDepth.HasValue || CalculationHelpers.IsParameterValid(MaxDepth);
            IsMaxWidthValid = !MaxWidth.HasValue || CalculationHelpers.IsParameterValid(MaxWidth);
            IsMaxHeightValid = !MaxHeight.HasValue || CalculationHelpers.IsParameterValid(MaxHeight);
            MaxWidthTooltip = BuildTooltip("ID_DcLink_Arrangement_MaxAvailableWidth");
            MaxHeightTooltip = BuildTooltip("ID_DcLink_Arrangement_MaxAvailableHeight");
            MaxDepthTooltip = BuildTooltip("ID_DcLink_Arrangement_MaxAvailableDepth");
        }

        /// <summary>
        /// Fills the translated limits template with the translated field name, the fixed range
        /// literals 50.0 and 99999.99, and the translated millimetre unit. The range text is
        /// constant and does not follow the controller's limits. Formatting uses the invariant
        /// culture.
        /// </summary>
        private string BuildTooltip(string propertyName)
        {
            var rangeFormat = _globalization.GetTranslatedText("ID_MotionProfile_FieldLimitsTemplate", _globalization.GetCurrentCulture(), true);
            var propertyNameLocalic = _globalization.GetTranslatedText(propertyName, _globalization.GetCurrentCulture(), true);
            var unit = _globalization.GetTranslatedText("ID_Length_mm", _globalization.GetCurrentCulture(), true);
            return string.Format(CultureInfo.InvariantCulture, rangeFormat, propertyNameLocalic, "50.0", "99999.99", unit);
        }
    }
}
