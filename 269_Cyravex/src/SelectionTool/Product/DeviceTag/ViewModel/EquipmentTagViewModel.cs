using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Product.DeviceTag.ViewModel
{
    using System;

    /// <summary>
    /// Viewmodel for a device tag.
    /// </summary>
    public class EquipmentTagViewModel : ViewModelBase
    {
        #region Constants and Fields

        /// <summary>
        /// Key for warning if the given string is too long for a TIA unit identifier.
        /// </summary>
        private const string EquipmentIdentifierWarningTiapUnit = "EquipmentIdentifierWarningTiapUnit";
        /// <summary>
        /// Key for warning if the given string is too long for a TIA location identifier.
        /// </summary>
        private const string EquipmentIdentifierWarningTiapLocation = "EquipmentIdentifierWarningTiapLocation";
        /// <summary>
        /// Key for warning if the given string contains an invalid character for Quadato 3.0.
        /// </summary>
        private const string EquipmentIdentifierWarningQuadatoCharacter = "EquipmentIdentifierWarningQuadatoCharacter";

        /// <summary>
        /// Is the tag selected in the datagrid.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// The tag viewmodel.
        /// </summary>
        private EquipmentTag _tag;

        /// <summary>
        /// The warning message/s for this device tag.
        /// </summary>
        private string _warningToolTip;

        /// <summary>
        /// Part of the text context resolution logic / resources.
        /// </summary>
        private readonly ITextAppComponent _textAppComponent;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EquipmentTagViewModel"/> class.
        /// </summary>
        /// <param name="tag">The tag as model for this viewmodel.</param>
        /// <param name="textAppComponent">Part of the text context resolution logic / resources.</param>
        public EquipmentTagViewModel(EquipmentTag tag, ITextAppComponent textAppComponent)
        {
            _tag = tag;
            _textAppComponent = textAppComponent;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the description of the device tag.
        /// </summary>
        public string Description
        {
            get
            {
                return Tag.Description;
            }

            set
            {
                // Unchanged values raise no change notification. The value is written straight
                // into the shared EquipmentTag model.
                if (Tag.Description == value)
                {
                    return;
                }

                Tag.Description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Gets a value indicating whether there is warning for this device tag.
        /// </summary>
        public bool HasWarning
        {
            get
            {
                // Warnings are shown exactly when the joined tooltip text is non-empty.
                return !string.IsNullOrEmpty(WarningToolTip);
            }
        }

        /// <summary>
        /// Gets the guid/identifier of the tag.
        /// </summary>
        public string Id
        {
            get
            {
                return Tag.Guid;
            }
        }

        /// <summary>
        /// Gets or sets the identifier containing the name.
        /// </summary>
        public string Identifier
        {
            get
            {
                return Tag.Identifier;
            }

            set
            {
                if (Tag.Identifier == value)
                {
                    return;
                }

                // Editing the identifier does not re-run the warning check; warnings update only
                // on Refresh.
                Tag.Identifier = value;
                OnPropertyChanged("Identifier");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the tag is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                if (_isSelected == value)
                {
                    return;
                }

                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Gets or sets the model for this viewmodel.
        /// </summary>
        public EquipmentTag Tag
        {
            get
            {
                return _tag;
            }

            // Replacing the model raises only "Tag". Description, Identifier and Id still depend
            // on it, so a full refresh is needed to update them.
            set
            {
                if (ReferenceEquals(_tag, value))
                {
                    return;
                }

                _tag = value;
                OnPropertyChanged("Tag");
            }
        }

        /// <summary>
        /// Gets or sets the warning message for this device tag.
        /// </summary>
        public string WarningToolTip
        {
            get { return _warningToolTip; }
            set
            {
                if (_warningToolTip == value)
                {
                    return;
                }
                _warningToolTip = value;
                OnPropertyChanged(nameof(WarningToolTip));
                // HasWarning is derived from the tooltip, so it must be raised together with it.
                OnPropertyChanged(nameof(HasWarning));
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Checks the equipment tag for warnings considering its tag type (TIA unit or location).
        /// </summary>
        /// <param name="tagType">Defines if the equipment tag is for a TIA unit or location.</param>
        private void CheckWarnings(EquipmentTypeEnum tagType)
        {
            var warnings = new List<string>();
            // Locations allow up to 22 characters and units up to 32. For example, a 25-character
            // identifier warns for a location but not for a unit.
            if (Tag.Identifier.Length > 22 && tagType == EquipmentTypeEnum.Location)
            {
                warnings.Add(EquipmentIdentifierWarningTiapLocation);
            }

            if (Tag.Identifier.Length > 32 && tagType == EquipmentTypeEnum.Unit)
            {
                warnings.Add(EquipmentIdentifierWarningTiapUnit);
            }

            // Any of '_', '*', '?' or ',' causes the character warning, for both tag types.
            if (Tag.Identifier.IndexOfAny("_*?,".ToCharArray()) != -1)
            {
                warnings.Add(EquipmentIdentifierWarningQuadatoCharacter);
            }

            // The keys are localized and joined one per line. With no warnings the tooltip becomes
            // empty and HasWarning is false.
            WarningToolTip = string.Join(Environment.NewLine, warnings.Select(w => _textAppComponent.GetText(w)));
        }
        /// <summary>
        /// Re-evaluates all data connected to this view model.
        /// </summary>
        /// <param name="tagType">Defines if the equipment tag is for a TIA unit or location.</param>
        public void Refresh(EquipmentTypeEnum tagType)
        {
            CheckWarnings(tagType);
            // A null property name tells bindings that every property may have changed.
            OnPropertyChanged(null);
        }

        #endregion
    }
}
