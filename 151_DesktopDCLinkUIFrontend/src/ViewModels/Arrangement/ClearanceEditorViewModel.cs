using System;
using System.Globalization;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.ApplicationServices.Helpers;
using Shared.DCLink.DomainModel.Enums;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement
{
    /// <summary>
    /// ViewModel for ClearanceEditor. Provides methods and properties for editing a clearance.
    /// </summary>
    public class ClearanceEditorViewModel : BindableBase
    {
        /// <summary>
        /// Limits are in meters; BuildTooltip converts them from meters to the current length unit
        /// for display, so 0.2 m reads as 200 in millimeters.
        /// </summary>
        private const double AdapterMinWidthInM = 0.2;
        private const double ClearanceMinWidthInM = 0.05;
        private const double MaxWidthInM = 0.999;

        /// <summary>
        /// Receives the name, width in meters and type when OK is pressed.
        /// </summary>
        private readonly Action<string, double, ClearanceType> _insertClearance;
        private readonly ISizerGlobalization _globalization;
        private readonly IUnitGlobalization _unitGlobalization;

        private readonly string _defaultName;

        private bool _isWidthValid;
        private bool _isNameValid;

        private double? _width;
        private string _name;

        private UnitId _lengthUnit;

        private string _widthToolTip;

        private ClearanceType _type;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClearanceEditorViewModel"/> class.
        /// Sets properties to default values.
        /// </summary>
        /// <param name="insertClearanceCallback">The method to call when clearance is saved.</param>
        /// <param name="globalization">Used for getting translated messages</param>
        public ClearanceEditorViewModel(Action<string, double, ClearanceType> insertClearanceCallback, ISizerGlobalization globalization)
            : this(insertClearanceCallback, globalization, "Clearance", 0.05,  ClearanceType.Clearance)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClearanceEditorViewModel"/> class.
        /// </summary>
        /// <param name="insertClearanceCallback">The method to call when clearance is saved.</param>
        /// <param name="globalization">Used for getting translated messages</param>
        /// <param name="name">The name of the clearance to create</param>
        /// <param name="width">The with of the clearance to create</param>
        /// <param name="type">The type of the clearance to create</param>
        public ClearanceEditorViewModel(Action<string, double, ClearanceType> insertClearanceCallback, ISizerGlobalization globalization, string name, double width, ClearanceType type)
        {
            // Width starts out marked valid without running ValidateWidth, so an out-of-range
            // starting width is not flagged until Width or Type is set.
            _isWidthValid = true;
            _width = width;

            _insertClearance = insertClearanceCallback;
            _globalization = globalization;
            _unitGlobalization = Common.Infrastructure.Globalization.UnitGlobalizationFactory.MakeUnitGlobalization();
            _lengthUnit = UnitId.Millimeter;
            _type = type;

            // OkCommand has to exist before Name is assigned, because the IsNameValid setter calls
            // OkCommand.RaiseCanExecuteChanged.
            OkCommand = new DelegateCommand(InsertClearance, CanSaveClearance);
            WidthToolTip = BuildTooltip();

            // Kept so that a name made only of whitespace can fall back to the name given at
            // construction.
            _defaultName = name;

            Name = name;
        }

        /// <summary>
        /// Gets the DelegateCommand that is called on when the ok button is clicked.
        /// </summary>
        public DelegateCommand OkCommand { get; }

        /// <summary>
        /// Gets or sets the name of the clearance.
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                SetProperty(ref _name, value);
                // Whitespace-only names pass this check; InsertClearance swaps them for the
                // default name instead of blocking OK.
                IsNameValid = !string.IsNullOrEmpty(_name);
            }
        }

        public bool IsNameValid
        {
            get => _isNameValid;
            private set
            {
                SetProperty(ref _isNameValid, value);
                // Re-queries CanSaveClearance so the OK button follows the name state.
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets or sets the width of the active clearance element.
        /// </summary>
        public double? Width
        {
            get => _width;
            set
            {
                SetProperty(ref _width, value);

                // Cut clearances skip range checking; the Type setter pins their width and keeps
                // it valid.
                if (Type != ClearanceType.Jumper)
                    IsWidthValid = ValidateWidth();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the width is valid.
        /// </summary>
        public bool IsWidthValid
        {
            get => _isWidthValid;
            set
            {
                SetProperty(ref _isWidthValid, value);
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets the tool tip for the width text box.
        /// </summary>
        public string WidthToolTip
        {
            get => _widthToolTip;
            private set => SetProperty(ref _widthToolTip, value);
        }

        /// <summary>
        /// Gets or sets the unit id for millimeter or inch.
        /// </summary>
        public UnitId LengthUnit
        {
            get => _lengthUnit;
            set
            {
                SetProperty(ref _lengthUnit, value);
                // The tooltip shows the limits in the display unit, so it is rebuilt whenever the
                // unit changes.
                WidthToolTip = BuildTooltip();
            }
        }

        public ClearanceType Type
        {
            get => _type;
            set
            {
                SetProperty(ref _type, value);

                // Order matters: IsWidthValid is set first, then Width, whose setter skips
                // validation for Cut, so the valid flag stays true.
                if (value == ClearanceType.Jumper)
                {
                    IsWidthValid = true;
                    Width = ClearanceMinWidthInM;
                }
                else
                {
                    IsWidthValid = ValidateWidth();
                    // The minimum shown depends on Type, so the tooltip must be rebuilt along with
                    // it.
                    WidthToolTip = BuildTooltip();
                }
            }
        }

        private bool CanSaveClearance()
        {
            return IsNameValid && IsWidthValid;
        }

        /// <summary>
        /// Throws if _name is null; it is only reached from InsertClearance, which runs only while
        /// IsNameValid is true, so _name is non-empty there.
        /// </summary>
        private bool IsNameOnlyConsistWhitespaces() => _name.Trim().Length == 0;

        private void InsertClearance()
        {
            // Width is non-null here because CanSaveClearance requires IsWidthValid, and a null
            // width never validates except for Cut, which sets a value.
            _insertClearance(IsNameOnlyConsistWhitespaces() ? _defaultName : Name, Width!.Value, Type);
        }

        /// <summary>
        /// Border allows 0.05 to 0.999 m, every other non-Cut type 0.2 to 0.999 m, both ends
        /// inclusive; a null width is invalid.
        /// </summary>
        private bool ValidateWidth()
        {
            if (Type == ClearanceType.Clearance)
                return _width.HasValue
                       && Siemens.Sizer.Significance.Compare.Double.IsGreaterOrEqual(_width.Value, ClearanceMinWidthInM)
                       && Siemens.Sizer.Significance.Compare.Double.IsLowerOrEqual(_width.Value, MaxWidthInM);

            return _width.HasValue
                   && Siemens.Sizer.Significance.Compare.Double.IsGreaterOrEqual(_width.Value, AdapterMinWidthInM)
                   && Siemens.Sizer.Significance.Compare.Double.IsLowerOrEqual(_width.Value, MaxWidthInM);
        }

        private string BuildTooltip()
        {
            CultureInfo currentCulture = _globalization.GetCurrentCulture();

            var textTemplate = _globalization.GetTranslatedText("ID_MotionProfile_FieldLimitsTemplate", currentCulture);
            var maximumValues = _globalization.GetTranslatedText("ID_DcLink_Arrangement_MaxAvailableWidth", currentCulture);

            var minWidth = DataHelper.FormatDoubleValue(Type == ClearanceType.Clearance
                ? ClearanceMinWidthInM
                : AdapterMinWidthInM, UnitId.Meter, _lengthUnit);
            var maxWidth = DataHelper.FormatDoubleValue(MaxWidthInM, UnitId.Meter, _lengthUnit);

            var lengthUnitIdString = _unitGlobalization.GetUnitText(_lengthUnit);
            var lengthUnitText = _globalization.GetTranslatedText(lengthUnitIdString, currentCulture);

            // The invariant culture only affects the template formatting; the numbers are already
            // strings formatted by DataHelper.
            return string.Format(CultureInfo.InvariantCulture, textTemplate, maximumValues, minWidth, maxWidth, lengthUnitText);
        }
    }
}
