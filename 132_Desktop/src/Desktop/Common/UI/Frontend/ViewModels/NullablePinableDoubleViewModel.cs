/*
 * Wraps a nullable pinnable double domain value so a UI can bind to it: each overridden property
 * setter stores through to the base class and then raises PropertyChanged with that property's
 * name. The constructors chain down to the widest one. That constructor assigns each property in
 * turn, so construction goes through the same notifying setters, and while no handler is attached
 * the null-conditional invoke does nothing. Equality compares the values with a significance-based
 * tolerance, plus the flags and description. The hash code is built only from parts that tolerant
 * equality keeps exact. Clone rebuilds a fresh instance from the current state.
 */
using System;
using System.ComponentModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;

namespace Desktop.Common.UI.Frontend.ViewModels
{
    public class NullablePinableDoubleViewModel : NullablePinnableDouble, INotifyPropertyChanged
    {
        #region Public properties

        /// <summary>
        /// Each override below keeps its storage in the base class and only adds the change
        /// notification. ValidationProperty is not overridden, so assigning it raises no event.
        /// </summary>
        public override string Description
        {
            get => base.Description;
            set
            {
                base.Description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        public override double? Value
        {
            get => base.Value;
            set
            {
                base.Value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        public override double? AttainedValue
        {
            get => base.AttainedValue;
            set
            {
                base.AttainedValue = value;
                OnPropertyChanged(nameof(AttainedValue));
            }
        }

        public override bool IsAttainedValueAccepted
        {
            get => base.IsAttainedValueAccepted;
            set
            {
                base.IsAttainedValueAccepted = value;
                OnPropertyChanged(nameof(IsAttainedValueAccepted));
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

        public override bool IsEdited
        {
            get => base.IsEdited;
            set
            {
                base.IsEdited = value;
                OnPropertyChanged(nameof(IsEdited));
            }
        }

        public override bool IsPinVisible
        {
            get => base.IsPinVisible;
            set
            {
                base.IsPinVisible = value;
                OnPropertyChanged(nameof(IsPinVisible));
            }
        }

        public override bool IsValid
        {
            get => base.IsValid;
            set
            {
                base.IsValid = value;
                OnPropertyChanged(nameof(IsValid));
            }
        }

        public override double? MaxValue
        {
            get => base.MaxValue;
            set
            {
                base.MaxValue = value;
                OnPropertyChanged(nameof(MaxValue));
            }
        }

        public override double? MinValue
        {
            get => base.MinValue;
            set
            {
                base.MinValue = value;
                OnPropertyChanged(nameof(MinValue));
            }
        }

        /// <summary>
        /// Significance also sets the tolerance in ValueEquals and AttainedValueEquals, where the
        /// larger of the two instances' significances is used.
        /// </summary>
        public override byte Significance
        {
            get => base.Significance;
            set
            {
                base.Significance = value;
                OnPropertyChanged(nameof(Significance));
            }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        #region Constructors

        /// <summary>
        /// Defaults isValid to true and isEdited to false.
        /// </summary>
        public NullablePinableDoubleViewModel(double? value, bool isEditable, bool isPinVisible)
            : this(value, isEditable, isPinVisible, true, false)
        { }

        /// <summary>
        /// Defaults significance to 3 and the validation property to
        /// CalculationValidationProperty.Empty.
        /// </summary>
        public NullablePinableDoubleViewModel(double? value, bool isEditable, bool isPinVisible, bool isValid, bool isEdited)
            : this(value, isEditable, isPinVisible, isValid, isEdited, 3, CalculationValidationProperty.Empty)
        { }

        /// <summary>
        /// Leaves min, max and attained value null.
        /// </summary>
        public NullablePinableDoubleViewModel(double? value,
                                              bool isEditable,
                                              bool isPinVisible,
                                              bool isValid,
                                              bool isEdited,
                                              byte significance,
                                              CalculationValidationProperty validationProperty)
            : this(value, isEditable, isPinVisible, isValid, isEdited, significance, validationProperty, null, null, null)
        { }

        /// <summary>
        /// The widest constructor, which all the others chain into. Description is always reset to
        /// an empty string, not taken from an argument.
        /// </summary>
        public NullablePinableDoubleViewModel(double? value,
                                              bool isEditable,
                                              bool isPinVisible,
                                              bool isValid,
                                              bool isEdited,
                                              byte significance,
                                              CalculationValidationProperty validationProperty,
                                              double? min,
                                              double? max,
                                              double? attainedValue = null)
        {
            Value = value;
            AttainedValue = attainedValue;
            Description = string.Empty;
            MinValue = min;
            MaxValue = max;
            IsEditable = isEditable;
            IsPinVisible = isPinVisible;
            IsValid = isValid;
            IsEdited = isEdited;
            Significance = significance;
            ValidationProperty = validationProperty;
        }

        /// <summary>
        /// Copies state from a domain model. A null model is replaced by a freshly constructed
        /// default, so the view model takes that default's values. Description is not copied and
        /// starts empty.
        /// </summary>
        public NullablePinableDoubleViewModel(NullablePinnableDouble model)
        {
            if (model == null)
            {
                model = new NullablePinnableDouble();
            }

            Value = model.Value;
            AttainedValue = model.AttainedValue;
            Description = string.Empty;
            MinValue = model.MinValue;
            MaxValue = model.MaxValue;
            IsEditable = model.IsEditable;
            IsPinVisible = model.IsPinVisible;
            IsValid = model.IsValid;
            IsEdited = model.IsEdited;
            Significance = model.Significance;
            ValidationProperty = model.ValidationProperty;
        }

        #endregion

        #region Equals, operators

        /// <summary>
        /// Compares value, attained value, the four flags and Description. MinValue, MaxValue,
        /// Significance and ValidationProperty are not compared, so two instances that differ only
        /// in bounds are equal.
        /// </summary>
        public bool Equals(NullablePinableDoubleViewModel other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return ValueEquals(other)
             && AttainedValueEquals(other)
             && IsEditable == other.IsEditable
             && IsPinVisible == other.IsPinVisible
             && IsValid == other.IsValid
             && Description == other.Description
             && IsEdited == other.IsEdited;
        }

        /// <summary>
        /// If both values are present, they are compared with the tolerant comparison at Math.Max
        /// of the two significances; for example, significances 3 and 5 compare at 5. If both are
        /// null, they are equal. If only one is null, they are unequal.
        /// </summary>
        private bool ValueEquals(NullablePinableDoubleViewModel other)
        {
            if (Value.HasValue && other.Value.HasValue)
            {
                return Siemens.Sizer.Significance.Compare.Double.IsEqual(Value.Value, other.Value.Value, Math.Max(Significance, other.Significance));
            }
            else if (!Value.HasValue && !other.Value.HasValue)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies the same three cases as ValueEquals to AttainedValue, with the same choice of
        /// significance.
        /// </summary>
        private bool AttainedValueEquals(NullablePinableDoubleViewModel other)
        {
            if (AttainedValue.HasValue && other.AttainedValue.HasValue)
            {
                return Siemens.Sizer.Significance.Compare.Double.IsEqual(AttainedValue.Value, other.AttainedValue.Value, Math.Max(Significance, other.Significance));
            }
            else if (!AttainedValue.HasValue && !other.AttainedValue.HasValue)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Requires the exact runtime type, so a subclass instance or a plain
        /// NullablePinnableDouble never equals this object through this overload.
        /// </summary>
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

            return Equals((NullablePinableDoubleViewModel)obj);
        }

        /// <summary>
        /// Hashes only whether Value and AttainedValue are present, not the numbers. Two values
        /// that are equal within the significance tolerance can still differ numerically, so
        /// hashing them would give equal instances different hashes. Each field is mixed in by
        /// multiplying by 397 and XOR-ing, and unchecked lets the product wrap on overflow.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Value.HasValue.GetHashCode();
                hashCode = (hashCode * 397) ^ AttainedValue.HasValue.GetHashCode();
                hashCode = (hashCode * 397) ^ Description.GetHashCode();
                hashCode = (hashCode * 397) ^ IsEditable.GetHashCode();
                hashCode = (hashCode * 397) ^ IsPinVisible.GetHashCode();
                hashCode = (hashCode * 397) ^ IsValid.GetHashCode();
                hashCode = (hashCode * 397) ^ IsEdited.GetHashCode();

                return hashCode;
            }
        }
        #endregion
        /// <summary>
        /// The null-conditional invoke raises nothing when no handler is subscribed, which is the
        /// case during construction.
        /// </summary>
        private void OnPropertyChanged(string property = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        /// <summary>
        /// Passes every stored property through the widest constructor, so the copy is a separate
        /// object with the same state. Description is not passed and comes back empty.
        /// </summary>
        public NullablePinableDoubleViewModel Clone()
        {
            return new NullablePinableDoubleViewModel(
                Value,
                IsEditable,
                IsPinVisible,
                IsValid,
                IsEdited,
                Significance,
                ValidationProperty,
                MinValue,
                MaxValue,
                AttainedValue
            );
        }
    }
}
