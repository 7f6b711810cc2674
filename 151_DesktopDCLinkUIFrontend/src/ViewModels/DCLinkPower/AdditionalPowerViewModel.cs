/*
 * Holds one editable row of additional power: a description, continuous and maximum power values,
 * a position index, a dirty flag and whether the row can be deleted. Setting either power value
 * raises change notification for its matching validity flag, and IsValid combines both flags. The
 * containing list view model creates rows, moves them with ReIndex and switches IsDirty and
 * Deletable as rows are typed into or removed.
 */
using System;
using Desktop.Common.UI.Controls.SizerTable;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons;

namespace Desktop.DCLink.UI.Frontend.ViewModels.DCLinkPower
{
    public class AdditionalPowerViewModel : BindableBase, ISizerIndexableComposition
    {
        private int _index;

        public int Index
        {
            get { return _index; }
            set { SetProperty(ref _index, value, () => Index); }
        }

        private bool _isDirty;

        public bool IsDirty
        {
            get { return _isDirty; }
            set { SetProperty(ref _isDirty, value, () => IsDirty); }
        }

        private EditableString _description;

        public EditableString Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value, () => Description); }
        }

        private NullablePinnableDouble _continuousPower;

        public NullablePinnableDouble ContinuousPower
        {
            get { return _continuousPower; }
            set
            {
                SetProperty(ref _continuousPower, value, () => ContinuousPower);
                // Raised by name because IsContinuousPowerValid is computed from this value and
                // has no setter of its own.
                OnPropertyChanged("IsContinuousPowerValid");
            }
        }
        
        private NullablePinnableDouble _maxPower;

        public NullablePinnableDouble MaxPower
        {
            get { return _maxPower; }
            set
            {
                SetProperty(ref _maxPower, value, () => MaxPower);
                OnPropertyChanged("IsMaxPowerValid");
            }
        }

        private bool _deletable;

        public bool Deletable
        {
            get { return _deletable; }
            set { SetProperty(ref _deletable, value, () => Deletable); }
        }

        #region Validation

        /// <summary>
        /// Null counts as valid, so an empty cell is accepted. Otherwise both bounds are inclusive:
        /// 99999999 passes and 100000000 fails.
        /// </summary>
        private bool IsPowerValid(double? power)
        {
            const double min = -99999999.0;
            const double max = 99999999.000;

            if (!power.HasValue || (power.Value >= min && power.Value <= max))
                return true;

            return false;
        }

        public bool IsMaxPowerValid
        {
            get
            {
                // A null MaxPower and a MaxPower that holds no value both reach IsPowerValid as
                // null, so both count as valid.
                return IsPowerValid(MaxPower?.Value);
            }
        }

        public bool IsContinuousPowerValid
        {
            get
            {
                return IsPowerValid(ContinuousPower?.Value);
            }
        }
        
        public bool IsValid
        {
            get { return IsContinuousPowerValid && IsMaxPowerValid; }
        }
        #endregion

        /// <summary>
        /// A new row starts with an empty description, no power values and Deletable false, and id
        /// becomes its Index.
        /// </summary>
        public AdditionalPowerViewModel(int id)
        {
            Index = id;
            Description = new EditableString(string.Empty, true);
            ContinuousPower = new NullablePinnableDouble(null, true, false);
            MaxPower = new NullablePinnableDouble(null, true, false);
            Deletable = false;
        }

        /// <summary>
        /// Writes the backing field directly, so no PropertyChanged is raised for Index.
        /// </summary>
        public void ReIndex(int index)
        {
            _index = index;
        }
    }
}
