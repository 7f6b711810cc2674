/*
 * Exposes a pinnable boolean to UI binding: the Value and IsEditable overrides write to the base
 * class and then raise PropertyChanged, and the constructors set both through those setters.
 */
using System.ComponentModel;
using Shared.Common.DomainModel.Commons;

namespace Desktop.Common.UI.Frontend.ViewModels
{
    public class PinableBoolViewModel : PinableBool, INotifyPropertyChanged
    {
        public override bool Value
        {
            get => base.Value;
            set
            {
                base.Value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        public override bool IsEditable
        {
            get => base.IsEditable;
            set
            {
                base.IsEditable = value;
                OnPropertyChanged(nameof(IsEditable));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region Constructors

        public PinableBoolViewModel(bool value,bool isEditable)
        {
            Value = value;
            IsEditable = isEditable;            
        }
        /// <summary>
        /// A null model is replaced by a default PinableBool, whose Value and IsEditable are then
        /// copied.
        /// </summary>
        public PinableBoolViewModel(PinableBool model)
        {
            if (model == null)
            {
                model = new PinableBool();
            }

            Value = model.Value;
            IsEditable = model.IsEditable;
        }
        #endregion 

        #region Equals

        /// <summary>
        /// Takes the base type, so a plain PinableBool with the same Value and IsEditable counts as
        /// equal here. Equals(object) first demands the exact runtime type.
        /// </summary>
        public bool Equals(PinableBool other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Value == other.Value
                && IsEditable == other.IsEditable;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((PinableBool)obj);
        }

        /// <summary>
        /// Combines the same two fields that Equals compares, so equal instances hash alike. For
        /// example, Value and IsEditable both true gives (1*397)^1 = 396.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return (Value.GetHashCode() * 397) ^ IsEditable.GetHashCode();
            }
        }

        #endregion
        /// <summary>
        /// Raises nothing when no handler is attached, as in the constructors.
        /// </summary>
        private void OnPropertyChanged(string property = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }
    }
}
