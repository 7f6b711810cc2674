/*
 * Holds the editable state of one movement row in a motion profile table. It also keeps a snapshot
 * of the domain MotionProfileMovement it was built from, so that edits can be judged against that
 * snapshot. Data comes in through one of two constructors: one takes a domain movement, the other
 * builds a new row that inherits editability, profile type, pause type and direction from the
 * previous row. Data leaves through ConvertTo, which builds a fresh domain object from cloned
 * values. After a cell changes, SetVisibilityToPins compares that value with the snapshot in
 * _movement, marks which cell is edited, reveals pins while fewer than three are counted, and
 * updates the jerk-recalculation flag. IsDraggableFrom can set the same flag when a drag moves
 * between profile-type cells, and Clone and ReIndex let the list copy and renumber rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.UI.Controls.SizerTable;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Common.UI.Mvvm;
using Desktop.Load.UI.Frontend.Common;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainModel.MotionProfile;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Desktop.Load.UI.Frontend.MotionProfile.ViewModels
{
    /// <summary>
    /// A row's identity is its Guid key together with all of its values. Two rows compare equal
    /// only when they share the same key, so a row made by Clone, which gets a new Guid, never
    /// equals its source.
    /// </summary>
    public sealed class UiMovement : ValidatableBase, IEquatable<UiMovement>, ISizerDragDropComposition, ISizerIndexableComposition, Shared.Common.DomainModel.ICloneable<UiMovement>
    {
        /// <summary>
        /// The key is carried into the domain model by ConvertTo. It is assigned only in the
        /// constructors and never changes afterwards; Clone creates a fresh one.
        /// </summary>
        private readonly Guid _key;
        /// <summary>
        /// Stored one above the public Index. The Index setter adds one and the getter subtracts
        /// it, so Index 0 is held here as 1.
        /// </summary>
        private int _index;
        private EditableString _name;
        private RoundingType _roundingType;
        private bool _isDirty;
        private NullablePinnableDouble _maxVelocity;
        private NullablePinnableDouble _acceleration;
        private NullablePinnableDouble _jerk;
        private NullablePinnableDouble _roundingTime;
        private NullablePinnableDouble _distance;
        private NullablePinnableDouble _position;
        private NullablePinnableDouble _constantTime;
        private NullablePinnableDouble _duration;
        private NullablePinnableDouble _pauseTime;
        private NullablePinnableDouble _cumulatedTime;
        private PauseType _pauseType;
        private NullablePinnableDouble _deceleration;
        private NullablePinnableDouble _accelerationTime;
        private NullablePinnableDouble _decelerationTime;
        private NullablePinnableDouble _additionalMass;
        private NullablePinnableDouble _additionalInertia;
        private NullablePinnableDouble _additionalForce;
        private NullablePinnableDouble _additionalTorque;
        private NullablePinnableDouble _additionalAngle;
        private NullablePinnableDouble _polarDistance;
        private NullablePinnableDouble _polarAngle;
        private string _moveId;
        /// <summary>
        /// Snapshot that SetVisibilityToPins compares against to decide whether a value was edited.
        /// The domain-model constructor keeps the passed object itself, while the other constructor
        /// and Clone build it with ConvertTo from the row's own values.
        /// </summary>
        private MotionProfileMovement _movement;
        private PinableBool _trapezoid;
        private PinableBool _triangle;
        private PinableBool _stepwise;
        /// <summary>
        /// Counter of revealed pins. SetPin raises it by one each time it shows a hidden pin, and
        /// only while it is below 3. At exactly 3, the closing block of SetVisibilityToPins
        /// re-derives pin visibility and editability.
        /// </summary>
        private int _sumOfPins;
        private bool _deletable;
        private PinableBool _isBackWard;
        /// <summary>
        /// Set when a changed value or a change of profile type means the profile must be
        /// recomputed. CheckChanged may also reset it to false, while CheckTypeChange only ever
        /// sets it.
        /// </summary>
        private bool _recalculationNeedsInCaseOfJerk;
        private bool _isProfileSelectorValid;
        private bool _isMotionDirectionValid;
        private MotionDirectionCellDirection _direction;
        /// <summary>
        /// Holds the same MaxVelocity, Acceleration and Distance instances as the properties.
        /// Replacing one of those properties does not update this list, so it has to be rebuilt
        /// afterwards, as Clone does.
        /// </summary>
        private List<NullablePinnableDouble> _items;

        /// <summary>
        /// Builds a new row with every value empty. When lastMovement is given, the row takes from
        /// it the editability of the core values, the profile-type flags, PauseType, IsRotary,
        /// ResultingAngle and Direction, so an added row continues the previous one. Without it,
        /// the defaults below apply.
        /// </summary>
        public UiMovement(int id, Guid key, UiMovement lastMovement) //Constructor for Add/Copy
        {
            // With no previous row, Distance, MaxVelocity, Acceleration and Deceleration start
            // editable, Duration does not, and no profile type is selected.
            bool distanceIsEditable = lastMovement?.Distance.IsEditable ?? true;
            bool durationIsEditable = lastMovement?.Duration.IsEditable ?? false;
            bool maxVelocityIsEditable = lastMovement?.MaxVelocity.IsEditable ?? true;
            bool accelerationIsEditable = lastMovement?.Acceleration.IsEditable ?? true;
            bool decelerationIsEditable = lastMovement?.Deceleration.IsEditable ?? true;
            bool triangleValue = lastMovement?.Triangle?.Value ?? false;
            bool trapezoidValue = lastMovement?.Trapezoid?.Value ?? false;
            bool stepwiseValue = lastMovement?.Stepwise?.Value ?? false;

            _key = key;
            // Index must be set before MoveId, which is derived from it; for id 0, MoveId becomes
            // "1".
            Index = id;
            Name = new EditableString(String.Empty, true);
            IsDirty = false;
            // Starts at the count at which SetPin stops revealing pins and SetVisibilityToPins
            // re-derives the pin layout.
            SumOfPins = 3;
            RoundingType = RoundingType.None;
            // Jerk, RoundingTime, Position, ConstantTime, CumulatedTime and the two phase times
            // are created non-editable. PauseTime and the additional load and polar values are
            // created editable.
            Jerk = new NullablePinableDoubleViewModel(null, false, false);
            RoundingTime = new NullablePinableDoubleViewModel(null, false, false);
            MaxVelocity = new NullablePinableDoubleViewModel(null, maxVelocityIsEditable, true);
            // When the previous row was stepwise, Acceleration and Distance get false as their
            // third argument. These are the same two values whose pins the Stepwise case of
            // SetVisibilityToPins hides.
            Acceleration = new NullablePinableDoubleViewModel(null, accelerationIsEditable, !stepwiseValue);
            Deceleration = new NullablePinableDoubleViewModel(null, decelerationIsEditable, false);
            Distance = new NullablePinableDoubleViewModel(null, distanceIsEditable, !stepwiseValue);
            Position = new NullablePinableDoubleViewModel(null, false, false);
            ConstantTime = new NullablePinableDoubleViewModel(null, false, false);
            Duration = new NullablePinableDoubleViewModel(null, durationIsEditable, true);
            PauseTime = new NullablePinableDoubleViewModel(null, true, false);
            // The pause type is inherited from the previous row; a first row starts with Holding.
            PauseType = lastMovement?.PauseType ?? PauseType.Holding;
            CumulatedTime = new NullablePinableDoubleViewModel(null, false, false);
            AccelerationTime = new NullablePinableDoubleViewModel(null, false, false);
            DecelerationTime = new NullablePinableDoubleViewModel(null, false, false);
            AdditionalMass = new NullablePinableDoubleViewModel(null, true, false);
            PolarDistance = new NullablePinableDoubleViewModel(null, true, false);
            PolarAngle = new NullablePinableDoubleViewModel(null, true, false);
            AdditionalInertia = new NullablePinableDoubleViewModel(null, true, false);
            AdditionalForce = new NullablePinableDoubleViewModel(null, true, false);
            AdditionalTorque = new NullablePinableDoubleViewModel(null, true, false);
            AdditionalAngle = new NullablePinableDoubleViewModel(null, true, false);
            Trapezoid = new PinableBool(trapezoidValue, true);
            Triangle = new PinableBool(triangleValue, true);
            Stepwise = new PinableBool(stepwiseValue, true);
            MoveId = (Index + 1).ToString();
            Deletable = false;
            IsBackward = new PinableBool(false, true);
            // Direction is assigned only after IsRotary and ResultingAngle, because the fallback
            // conversion reads both. A row with no predecessor converts angle 0 with the backward
            // flag false.
            IsRotary = lastMovement?.IsRotary ?? false;
            ResultingAngle = lastMovement?.ResultingAngle ?? 0.0;
            Direction = lastMovement?.Direction ?? UiHelper.ConvertAngleToDirection(IsRotary, false, ResultingAngle);
            // SetMinMax dereferences every value it bounds, so it must run after all of them have
            // been created.
            SetMinMax();
            // Built after the values are assigned so that the list references these exact
            // instances.
            Items = new List<NullablePinnableDouble>()
            {
                MaxVelocity,
                Acceleration,
                Distance
            };
            RecalculationNeedsInCaseOfJerk = false;
            IsProfileSelectorValid = true;
            IsMotionDirectionValid = true;
            // The snapshot is taken last so it mirrors the finished initial state.
            // SetVisibilityToPins then reports no edit until a value differs from these starting
            // values.
            _movement = ConvertTo();
        }

        /// <summary>
        /// Builds a row from a domain movement. Each value is cloned into a view-model wrapper so
        /// that editing the row does not change movement, which is itself kept as the comparison
        /// snapshot. isRotary comes from the caller rather than from movement.
        /// </summary>
        public UiMovement(MotionProfileMovement movement, bool isRotary) //Constructor for regular new Data
        {
            _movement = movement;
            _key = movement.Key;
            Index = movement.Index;
            Name = movement.Name.Clone();
            IsDirty = false;
            SumOfPins = movement.SumOfPins;
            RoundingType = movement.RoundingType;
            Jerk = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.Jerk.Clone());
            RoundingTime = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.RoundingTime.Clone());
            MaxVelocity = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.MaxVelocity.Clone());
            Acceleration = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.Acceleration.Clone());
            Distance = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.Distance.Clone());
            Position = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.Position.Clone());
            ConstantTime = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.ConstantTime.Clone());
            Duration = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.Duration.Clone());
            PauseTime = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.PauseTime.Clone());
            CumulatedTime = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.CumulatedTime.Clone());
            PauseType = movement.PauseType;
            Deceleration = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.Deceleration.Clone());
            AccelerationTime = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.AccelerationTime.Clone());
            DecelerationTime = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.DecelerationTime.Clone());
            AdditionalMass = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.AdditionalMass.Clone());
            PolarDistance = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.PolarDistance.Clone());
            PolarAngle = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.PolarAngle.Clone());
            AdditionalInertia = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.AdditionalInertia.Clone());
            AdditionalForce = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.AdditionalForce.Clone());
            AdditionalTorque = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.AdditionalTorque.Clone());
            AdditionalAngle = new NullablePinableDoubleViewModel((NullablePinnableDouble)movement.AdditionalAngle.Clone());
            // The profile-type flags are cloned behind a null check, so they stay null when the
            // domain movement has none.
            Trapezoid = movement.Trapezoid?.Clone();
            Triangle = movement.Triangle?.Clone();
            Stepwise = movement.Stepwise?.Clone();
            MoveId = (Index + 1).ToString();
            Deletable = false;
            // Bounds are applied after all values exist; they are set here regardless of any
            // limits the domain values carried.
            SetMinMax();
            Items = new List<NullablePinnableDouble>()
            {
                MaxVelocity,
                Acceleration,
                Distance
            };
            IsBackward = movement.IsBackWard.Clone();
            RecalculationNeedsInCaseOfJerk = movement.RecalculationNeedsInCaseOfJerk;
            IsProfileSelectorValid = movement.IsProfileSelectorValid;
            IsMotionDirectionValid = movement.IsMotionDirectionValid;
            // IsRotary and ResultingAngle must be set before Direction, which is derived from them
            // and the backward flag. A null IsBackward counts as not backward.
            IsRotary = isRotary;
            ResultingAngle = movement.ResultingAngle;
            Direction = UiHelper.ConvertAngleToDirection(IsRotary, IsBackward?.Value ?? false, ResultingAngle);
        }

        /// <summary>
        /// Display opacity; it starts fully opaque and is not compared by Equals.
        /// </summary>
        public float Opacity { get; set; } = 1;

        #region copy/clone etc

        /// <summary>
        /// Compares the key, index, name, every movement value, the profile flags, the validity
        /// flags, direction, rotary mode and angle with the other row; a null other gives false.
        /// IsDirty, Opacity, Items and the snapshot in _movement are not part of the comparison.
        /// </summary>
        public bool Equals(UiMovement other)
        {
            if (other != null
                && _key == other._key
                && Index == other.Index
                && RoundingType == other.RoundingType
                && Equals(MoveId, other.MoveId)
                && Equals(Name, other.Name)
                && Equals(PauseType, other.PauseType)
                && Equals(MaxVelocity, other.MaxVelocity)
                && Equals(Acceleration, other.Acceleration)
                && Equals(Jerk, other.Jerk)
                && Equals(RoundingTime, other.RoundingTime)
                && Equals(Distance, other.Distance)
                && Equals(Position, other.Position)
                && Equals(ConstantTime, other.ConstantTime)
                && Equals(Duration, other.Duration)
                && Equals(PauseTime, other.PauseTime)
                && Equals(CumulatedTime, other.CumulatedTime)
                && Equals(Deceleration, other.Deceleration)
                && Equals(AccelerationTime, other.AccelerationTime)
                && Equals(DecelerationTime, other.DecelerationTime)
                && SumOfPins.Equals(other.SumOfPins)
                && Equals(AdditionalMass, other.AdditionalMass)
                && Equals(PolarDistance, other.PolarDistance)
                && Equals(PolarAngle, other.PolarAngle)
                && Equals(AdditionalInertia, other.AdditionalInertia)
                && Equals(AdditionalForce, other.AdditionalForce)
                && Equals(AdditionalTorque, other.AdditionalTorque)
                && Equals(AdditionalAngle, other.AdditionalAngle)
                && Equals(Trapezoid, other.Trapezoid)
                && Equals(Triangle, other.Triangle)
                && Equals(Stepwise, other.Stepwise)
                && Deletable.Equals(other.Deletable)
                && IsBackward.Equals(other.IsBackward)
                && RecalculationNeedsInCaseOfJerk.Equals(other.RecalculationNeedsInCaseOfJerk)
                && IsProfileSelectorValid.Equals(other.IsProfileSelectorValid)
                && IsMotionDirectionValid.Equals(other.IsMotionDirectionValid)
                && Direction.Equals(other.Direction)
                && IsRotary.Equals(other.IsRotary)
                && Equals(ResultingAngle, other.ResultingAngle)
            )
            {
                return true;
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a UiMovement, including null, becomes null through the as
            // cast and therefore compares unequal.
            return Equals(obj as UiMovement);
        }

        /// <summary>
        /// Feeds the key, every backing field, IsRotary, ResultingAngle, a hash over Items and
        /// Opacity into HashCode in a fixed order. Because these include editable values, the
        /// result changes whenever a value on the row changes.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(_key);
            hash.Add(_index);
            hash.Add(_name);
            hash.Add(_roundingType);
            hash.Add(_isDirty);
            hash.Add(_maxVelocity);
            hash.Add(_acceleration);
            hash.Add(_jerk);
            hash.Add(_roundingTime);
            hash.Add(_distance);
            hash.Add(_position);
            hash.Add(_constantTime);
            hash.Add(_duration);
            hash.Add(_pauseTime);
            hash.Add(_cumulatedTime);
            hash.Add(_pauseType);
            hash.Add(_deceleration);
            hash.Add(_accelerationTime);
            hash.Add(_decelerationTime);
            hash.Add(_additionalMass);
            hash.Add(_additionalInertia);
            hash.Add(_additionalForce);
            hash.Add(_additionalTorque);
            hash.Add(_additionalAngle);
            hash.Add(_polarDistance);
            hash.Add(_polarAngle);
            hash.Add(_moveId);
            hash.Add(_movement);
            hash.Add(_trapezoid);
            hash.Add(_triangle);
            hash.Add(_stepwise);
            hash.Add(_sumOfPins);
            hash.Add(_deletable);
            hash.Add(_isBackWard);
            hash.Add(_recalculationNeedsInCaseOfJerk);
            hash.Add(_isProfileSelectorValid);
            hash.Add(_isMotionDirectionValid);
            hash.Add(_direction);
            hash.Add(IsRotary);
            hash.Add(ResultingAngle);
            // The list goes in through GetEnumerableHashCode rather than as the list object
            // itself.
            hash.Add(_items.GetEnumerableHashCode());
            hash.Add(Opacity);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Builds a new domain movement from the row's current state. Each value is cloned, so
        /// later edits to the row do not reach the result. IsValid is always set to true, and
        /// MoveId, Deletable, IsDirty, Direction, IsRotary and Opacity are not set here. The
        /// constructor and Clone also use this method to take the comparison snapshot.
        /// </summary>
        public MotionProfileMovement ConvertTo()
        {
            return new MotionProfileMovement()
            {
                Key = _key,
                Index = Index,
                Name = Name.Clone(),
                SumOfPins = SumOfPins,
                RoundingType = RoundingType,
                MaxVelocity = (PinableDouble)MaxVelocity.Clone(),
                Acceleration = (PinableDouble)Acceleration.Clone(),
                Jerk = (PinableDouble)Jerk.Clone(),
                RoundingTime = (PinableDouble)RoundingTime.Clone(),
                Distance = (PinableDouble)Distance.Clone(),
                ConstantTime = (PinableDouble)ConstantTime.Clone(),
                Position = (PinableDouble)Position.Clone(),
                Duration = (PinableDouble)Duration.Clone(),
                PauseTime = (PinableDouble)PauseTime.Clone(),
                CumulatedTime = (PinableDouble)CumulatedTime.Clone(),
                PauseType = PauseType,
                Deceleration = (PinableDouble)Deceleration.Clone(),
                AccelerationTime = (PinableDouble)AccelerationTime.Clone(),
                DecelerationTime = (PinableDouble)DecelerationTime.Clone(),
                AdditionalMass = (PinableDouble)AdditionalMass.Clone(),
                PolarDistance = (PinableDouble)PolarDistance.Clone(),
                PolarAngle = (PinableDouble)PolarAngle.Clone(),
                AdditionalInertia = (PinableDouble)AdditionalInertia.Clone(),
                AdditionalForce = (PinableDouble)AdditionalForce.Clone(),
                AdditionalTorque = (PinableDouble)AdditionalTorque.Clone(),
                AdditionalAngle = (PinableDouble)AdditionalAngle.Clone(),
                Trapezoid = Trapezoid?.Clone(),
                Triangle = Triangle?.Clone(),
                Stepwise = Stepwise?.Clone(),
                IsValid = true,
                IsBackWard = IsBackward.Clone(),
                ResultingAngle = ResultingAngle,
                RecalculationNeedsInCaseOfJerk = RecalculationNeedsInCaseOfJerk,
                IsProfileSelectorValid = IsProfileSelectorValid,
                IsMotionDirectionValid = IsMotionDirectionValid
            };
        }

        #endregion

        #region IDragable

        /// <summary>
        /// Allows a drag only when movement is a UiMovement equal to this row, which includes
        /// having the same key. If another profile type is already selected, a drop onto a
        /// profile-type cell must come from one of the other two profile-type cells. Example: with
        /// Triangle on, a drag from Distance to Trapezoid returns false, while a drag from Triangle
        /// to Trapezoid passes and marks the row for recalculation.
        /// </summary>
        public bool IsDraggableFrom(object movement, string fromProperty, string toProperty)
        {
            UiMovement m = movement as UiMovement;
            if (m == null)
            {
                return false;
            }

            // Because Equals includes the key and every value, a movement from another row, or one
            // whose values differ, is rejected here.
            if (!Equals(m))
            {
                return false;
            }

            //check if fromProperty is allowed to fallBack to toProperty
            if (toProperty == "Trapezoid")
            {
                // Another profile type is active, so only a drag that starts on one of the other
                // two profile-type cells may land on Trapezoid.
                if (Triangle.Value || Stepwise.Value)
                {
                    if (fromProperty != "Triangle" && fromProperty != "Stepwise")
                    {
                        return false;
                    }
                }
            }

            if (toProperty == "Triangle")
            {
                // Same rule for Triangle: while Trapezoid or Stepwise is on, the source must be
                // one of those two cells.
                if (Trapezoid.Value || Stepwise.Value)
                {
                    if (fromProperty != "Trapezoid" && fromProperty != "Stepwise")
                    {
                        return false;
                    }
                }
            }

            if (toProperty == "Stepwise")
            {
                // Same rule for Stepwise: while Triangle or Trapezoid is on, the source must be
                // one of those two cells.
                if (Triangle.Value || Trapezoid.Value)
                {
                    if (fromProperty != "Trapezoid" && fromProperty != "Triangle")
                    {
                        return false;
                    }
                }
            }

            // Runs only once the drag has been allowed, so a rejected drag never sets the
            // recalculation flag.
            CheckTypeChange(fromProperty, toProperty);

            return true;
        }

        /// <summary>
        /// Sets the recalculation flag when a drag moves between two different profile-type cells,
        /// or from any other cell onto a profile-type cell. Examples: Triangle to Stepwise sets it,
        /// and Distance to Trapezoid sets it. Trapezoid to Trapezoid, or Trapezoid to Distance,
        /// leaves it as it was, and this method never clears it.
        /// </summary>
        private void CheckTypeChange(string fromProperty, string toProperty)
        {
            string[] trapSequenceParameter = { "Triangle", "Trapezoid", "Stepwise" };
            bool containsList = trapSequenceParameter.Contains(fromProperty) && trapSequenceParameter.Contains(toProperty);
            bool containsOne = !trapSequenceParameter.Contains(fromProperty) && trapSequenceParameter.Contains(toProperty);
            if ((fromProperty != toProperty && containsList) || containsOne)
            {
                RecalculationNeedsInCaseOfJerk = true;
            }
        }

        /// <summary>
        /// Copies the row under a new Guid. The constructor is called with this row as
        /// lastMovement, so editability, profile flags, pause type, direction and angle start from
        /// it. The initializer and the assignments after it then replace every value with a clone
        /// wrapped in a fresh view model. IsDirty, MoveId and Deletable are copied as well, and
        /// Index stays the same.
        /// </summary>
        public UiMovement Clone()
        {
            UiMovement ret = new UiMovement(Index, Guid.NewGuid(), this)
            {
                Name = Name.Clone(),
                IsDirty = IsDirty,
                SumOfPins = SumOfPins,
                RoundingType = RoundingType,
                Jerk = new NullablePinableDoubleViewModel(Jerk.Clone()),
                RoundingTime = new NullablePinableDoubleViewModel(RoundingTime.Clone()),
                MaxVelocity = new NullablePinableDoubleViewModel(MaxVelocity.Clone()),
                Acceleration = new NullablePinableDoubleViewModel(Acceleration.Clone()),
                Deceleration = new NullablePinableDoubleViewModel(Deceleration.Clone()),
                Distance = new NullablePinableDoubleViewModel(Distance.Clone()),
                Position = new NullablePinableDoubleViewModel(Position.Clone()),
                ConstantTime = new NullablePinableDoubleViewModel(ConstantTime.Clone()),
                Duration = new NullablePinableDoubleViewModel(Duration.Clone()),
                PauseTime = new NullablePinableDoubleViewModel(PauseTime.Clone()),
                CumulatedTime = new NullablePinableDoubleViewModel(CumulatedTime.Clone()),
                PauseType = PauseType,
                AccelerationTime = new NullablePinableDoubleViewModel(AccelerationTime.Clone()),
                DecelerationTime = new NullablePinableDoubleViewModel(DecelerationTime.Clone()),
                AdditionalMass = new NullablePinableDoubleViewModel(AdditionalMass.Clone()),
                PolarDistance = new NullablePinableDoubleViewModel(PolarDistance.Clone()),
                PolarAngle = new NullablePinableDoubleViewModel(PolarAngle.Clone()),
                AdditionalTorque = new NullablePinableDoubleViewModel(AdditionalTorque.Clone())
            };
            // Profile flags and the backward flag are cloned so that toggling them on the copy
            // leaves this row unchanged.
            ret.Trapezoid = Trapezoid?.Clone();
            ret.Triangle = Triangle?.Clone();
            ret.Stepwise = Stepwise?.Clone();
            ret.MoveId = MoveId;
            ret.Deletable = Deletable;
            ret.IsBackward = IsBackward.Clone();
            // AdditionalInertia, AdditionalAngle and AdditionalForce are replaced here rather than
            // in the initializer, and end up as clones like the other values.
            ret.AdditionalInertia = new NullablePinableDoubleViewModel(AdditionalInertia.Clone());
            ret.AdditionalAngle = new NullablePinableDoubleViewModel(AdditionalAngle.Clone());
            ret.AdditionalForce = new NullablePinableDoubleViewModel(AdditionalForce.Clone());
            ret.RecalculationNeedsInCaseOfJerk = RecalculationNeedsInCaseOfJerk;
            ret.IsProfileSelectorValid = IsProfileSelectorValid;
            ret.IsMotionDirectionValid = IsMotionDirectionValid;
            ret.Direction = Direction;
            ret.IsRotary = IsRotary;
            ret.ResultingAngle = ResultingAngle;
            // The constructor's Items still point at the values the initializer replaced, so the
            // list is rebuilt from the copy's own instances.
            ret.Items = new List<NullablePinnableDouble>()
            {
                ret.MaxVelocity,
                ret.Acceleration,
                ret.Distance
            };
            // The snapshot is retaken from the finished copy, so the clone reports no edits
            // relative to its own current values.
            ret._movement = ret.ConvertTo();
            return ret;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read by SetPin and SetVisibilityToPins; see the backing field for the counting rule.
        /// </summary>
        public int SumOfPins
        {
            get { return _sumOfPins; }
            set { SetProperty(ref _sumOfPins, value); }
        }

        /// <summary>
        /// Zero-based position exposed to callers; the backing field holds it one higher.
        /// </summary>
        public int Index
        {
            get { return _index - 1; }
            set { SetProperty(ref _index, value + 1); }
        }

        /// <summary>
        /// Replaced as a whole: the constructors and Clone assign a cloned EditableString rather
        /// than editing the existing one.
        /// </summary>
        public EditableString Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        public RoundingType RoundingType
        {
            get { return _roundingType; }
            set { SetProperty(ref _roundingType, value); }
        }

        /// <summary>
        /// Copied by Clone but not compared by Equals and not written by ConvertTo.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set { SetProperty(ref _isDirty, value); }
        }

        public NullablePinnableDouble MaxVelocity
        {
            get { return _maxVelocity; }
            set { SetProperty(ref _maxVelocity, value); }
        }

        public NullablePinnableDouble Acceleration
        {
            get { return _acceleration; }
            set { SetProperty(ref _acceleration, value); }
        }

        public NullablePinnableDouble Jerk
        {
            get { return _jerk; }
            set { SetProperty(ref _jerk, value); }
        }

        public NullablePinnableDouble RoundingTime
        {
            get { return _roundingTime; }
            set { SetProperty(ref _roundingTime, value); }
        }

        public NullablePinnableDouble Distance
        {
            get { return _distance; }
            set { SetProperty(ref _distance, value); }
        }

        public NullablePinnableDouble Position
        {
            get { return _position; }
            set { SetProperty(ref _position, value); }
        }

        public NullablePinnableDouble ConstantTime
        {
            get { return _constantTime; }
            set { SetProperty(ref _constantTime, value); }
        }

        public NullablePinnableDouble Duration
        {
            get { return _duration; }
            set { SetProperty(ref _duration, value); }
        }

        public NullablePinnableDouble PauseTime
        {
            get { return _pauseTime; }
            set { SetProperty(ref _pauseTime, value); }
        }

        public NullablePinnableDouble CumulatedTime
        {
            get { return _cumulatedTime; }
            set { SetProperty(ref _cumulatedTime, value); }
        }

        /// <summary>
        /// Display number of the row, kept at Index + 1 by the constructors and ReIndex.
        /// </summary>
        public string MoveId
        {
            get { return _moveId; }
            set { SetProperty(ref _moveId, value); }
        }

        public PauseType PauseType
        {
            get { return _pauseType; }
            set { SetProperty(ref _pauseType, value); }
        }

        public NullablePinnableDouble Deceleration
        {
            get { return _deceleration; }
            set { SetProperty(ref _deceleration, value); }
        }

        public NullablePinnableDouble AccelerationTime
        {
            get { return _accelerationTime; }
            set { SetProperty(ref _accelerationTime, value); }
        }

        public NullablePinnableDouble DecelerationTime
        {
            get { return _decelerationTime; }
            set { SetProperty(ref _decelerationTime, value); }
        }

        public NullablePinnableDouble AdditionalMass
        {
            get { return _additionalMass; }
            set { SetProperty(ref _additionalMass, value); }
        }

        public NullablePinnableDouble AdditionalInertia
        {
            get { return _additionalInertia; }
            set { SetProperty(ref _additionalInertia, value); }
        }

        public NullablePinnableDouble AdditionalForce
        {
            get { return _additionalForce; }
            set { SetProperty(ref _additionalForce, value); }
        }

        public NullablePinnableDouble AdditionalTorque
        {
            get { return _additionalTorque; }
            set { SetProperty(ref _additionalTorque, value); }
        }

        public NullablePinnableDouble AdditionalAngle
        {
            get { return _additionalAngle; }
            set { SetProperty(ref _additionalAngle, value); }
        }

        public NullablePinnableDouble PolarDistance
        {
            get { return _polarDistance; }
            set { SetProperty(ref _polarDistance, value); }
        }

        public NullablePinnableDouble PolarAngle
        {
            get { return _polarAngle; }
            set { SetProperty(ref _polarAngle, value); }
        }

        public PinableBool Trapezoid
        {
            get { return _trapezoid; }
            set { SetProperty(ref _trapezoid, value); }
        }

        public PinableBool Triangle
        {
            get { return _triangle; }
            set { SetProperty(ref _triangle, value); }
        }

        public PinableBool Stepwise
        {
            get { return _stepwise; }
            set { SetProperty(ref _stepwise, value); }
        }

        /// <summary>
        /// Starts false in both constructors; Clone copies the source's value.
        /// </summary>
        public bool Deletable
        {
            get { return _deletable; }
            set { SetProperty(ref _deletable, value); }
        }

        /// <summary>
        /// Drives Direction in the domain-model constructor and is cloned into the domain object by
        /// ConvertTo.
        /// </summary>
        public PinableBool IsBackward
        {
            get { return _isBackWard; }
            set { SetProperty(ref _isBackWard, value); }
        }

        public bool RecalculationNeedsInCaseOfJerk
        {
            get { return _recalculationNeedsInCaseOfJerk; }
            set { SetProperty(ref _recalculationNeedsInCaseOfJerk, value); }
        }

        public bool IsProfileSelectorValid
        {
            get { return _isProfileSelectorValid; }
            set { SetProperty(ref _isProfileSelectorValid, value); }
        }

        public bool IsMotionDirectionValid
        {
            get { return _isMotionDirectionValid; }
            set { SetProperty(ref _isMotionDirectionValid, value); }
        }

        /// <summary>
        /// Derived from rotary mode, backward flag and angle when a row is built from a domain
        /// movement; otherwise inherited from the previous row.
        /// </summary>
        public MotionDirectionCellDirection Direction
        {
            get { return _direction; }
            set { SetProperty(ref _direction, value); }
        }

        /// <summary>
        /// Plain auto-properties; unlike the other properties, they are not set through
        /// SetProperty.
        /// </summary>
        public bool IsRotary { get; set; }
        public double ResultingAngle { get; set; }

        /// <summary>
        /// Subset of values (MaxVelocity, Acceleration, Distance) shared with the properties; it
        /// must be reassigned whenever those properties are replaced.
        /// </summary>
        public List<NullablePinnableDouble> Items
        {
            get { return _items; }
            set { SetProperty(ref _items, value); }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Sets the allowed range of each bounded value. Position, ConstantTime, CumulatedTime,
        /// AccelerationTime and DecelerationTime get no bounds here. PolarAngle spans one full
        /// turn, 0 to 360.
        /// </summary>
        private void SetMinMax()
        {
            // The motion values from Distance down to RoundingTime all have a positive minimum, so
            // zero is outside their range.
            Distance.MinValue = 1e-08;
            Distance.MaxValue = 9999.999;

            Duration.MinValue = 0.0001;
            Duration.MaxValue = 99999.99;

            MaxVelocity.MinValue = 1e-06;
            MaxVelocity.MaxValue = 99999.99;

            Acceleration.MinValue = 0.0001;
            Acceleration.MaxValue = 999999.9;

            Deceleration.MinValue = 0.0001;
            Deceleration.MaxValue = 999999.9;

            Jerk.MinValue = 1e-06;
            Jerk.MaxValue = 9999999;

            RoundingTime.MinValue = 0.00001;
            RoundingTime.MaxValue = 99999.99;

            // PauseTime and the additional load and polar values may be zero. AdditionalForce,
            // AdditionalTorque and AdditionalAngle are the only ones that reach below zero, and
            // each of their ranges is symmetric around zero.
            PauseTime.MinValue = 0;
            PauseTime.MaxValue = 99999.99;

            AdditionalMass.MinValue = 0;
            AdditionalMass.MaxValue = 999999.9;

            PolarDistance.MinValue = 0;
            PolarDistance.MaxValue = 99.99;

            PolarAngle.MinValue = 0;
            PolarAngle.MaxValue = 360;

            AdditionalInertia.MinValue = 0;
            AdditionalInertia.MaxValue = 999999.9;

            AdditionalForce.MinValue = -999999.9;
            AdditionalForce.MaxValue = 999999.9;

            AdditionalTorque.MinValue = -999999.9;
            AdditionalTorque.MaxValue = 999999.9;

            AdditionalAngle.MinValue = -90;
            AdditionalAngle.MaxValue = 90;
        }

        /// <summary>
        /// Renumbers the row, keeping MoveId one above Index. Example: ReIndex(4) stores 5 in
        /// _index, so Index then reads 4 and MoveId becomes "5".
        /// </summary>
        public void ReIndex(int index)
        {
            Index = index;
            MoveId = (Index + 1).ToString();
        }

        /// <summary>
        /// Setting the pin visibility of the Distance, Duration, MaxVelocity and Acceleration.
        /// </summary>
        public void SetVisibilityToPins(string parameterName)
        {
            // Takes the name of the changed cell, and each case compares that value with the
            // snapshot in _movement. A name with no case skips the switch, so only the closing pin
            // block runs.
            switch (parameterName)
            {
                // Stepwise sets the layout outright without comparing any values. Duration and
                // MaxVelocity become editable with visible pins, while Distance and Acceleration
                // lose both.
                case "Stepwise":
                {
                    Distance.IsEditable = false;
                    Duration.IsEditable = true;
                    MaxVelocity.IsEditable = true;
                    Acceleration.IsEditable = false;
                    Distance.IsPinVisible = false;
                    Duration.IsPinVisible = true;
                    MaxVelocity.IsPinVisible = true;
                    Acceleration.IsPinVisible = false;
                    break;
                }

                case "Distance":
                {
                    // SetPin marks Distance as edited when it differs from the snapshot and may
                    // reveal its pin. A real change clears the edited mark on the other core
                    // values, so only the most recently changed one is shown as edited.
                    SetPin(this, _movement.Distance, Distance, out bool isDistanceChanged);
                    if (isDistanceChanged)
                    {
                        SetOtherPropertiesUnedited(Acceleration, Duration, MaxVelocity, Deceleration);
                    }

                    break;
                }

                case "Duration":
                {
                    // Duration follows the same pattern as Distance: mark, possibly reveal a pin,
                    // and clear the other core values' edited marks.
                    SetPin(this, _movement.Duration, Duration, out bool isDurationChanged);
                    if (isDurationChanged)
                    {
                        SetOtherPropertiesUnedited(Acceleration, Distance, MaxVelocity, Deceleration);
                    }

                    break;
                }

                case "MaxVelocity":
                {
                    // MaxVelocity follows the same pattern; here Distance, Duration, Acceleration
                    // and Deceleration lose their edited marks.
                    SetPin(this, _movement.MaxVelocity, MaxVelocity, out bool isMaxVelocityChanged);
                    if (isMaxVelocityChanged)
                    {
                        SetOtherPropertiesUnedited(Acceleration, Distance, Duration, Deceleration);
                    }

                    break;
                }

                case "Acceleration":
                {
                    // Acceleration follows the same pattern; here Distance, Duration, MaxVelocity
                    // and Deceleration lose their edited marks.
                    SetPin(this, _movement.Acceleration, Acceleration, out bool isAccelerationChanged);
                    if (isAccelerationChanged)
                    {
                        SetOtherPropertiesUnedited(Duration, Distance, MaxVelocity, Deceleration);
                    }

                    break;
                }

                case "Deceleration":
                {
                    // Deceleration is compared and marked but never gets a pin, so SumOfPins is
                    // unaffected. A change still clears the edited marks of the four pinned core
                    // values.
                    CheckChanged(_movement.Deceleration, Deceleration, out bool isDecelerationChanged);
                    if (isDecelerationChanged)
                    {
                        SetOtherPropertiesUnedited(Duration, Distance, MaxVelocity, Acceleration);
                    }

                    break;
                }

                case "Jerk":
                {
                    // Jerk and RoundingTime only update their own edited mark and the
                    // recalculation flag; every other value keeps its edited state.
                    CheckChanged(_movement.Jerk, Jerk, out _);
                    break;
                }

                case "RoundingTime":
                {
                    CheckChanged(_movement.RoundingTime, RoundingTime, out _);
                    break;
                }

                case "PauseTime":
                {
                    // PauseTime and the additional load and polar values are marked only while
                    // editable. They never touch the recalculation flag, the pins or any other
                    // value's edited mark.
                    if (PauseTime.IsEditable)
                    {
                        PauseTime.IsEdited = IsProfilePropertyChanged(_movement.PauseTime.Value, PauseTime.Value);
                    }
                    break;
                }

                case "AdditionalMass":
                {
                    if (AdditionalMass.IsEditable)
                    {
                        AdditionalMass.IsEdited = IsProfilePropertyChanged(_movement.AdditionalMass.Value, AdditionalMass.Value);
                    }

                    break;
                }

                case "PolarDistance":
                {
                    if (PolarDistance.IsEditable)
                    {
                        PolarDistance.IsEdited = IsProfilePropertyChanged(_movement.PolarDistance.Value, PolarDistance.Value);
                    }
                    break;
                }

                case "PolarAngle":
                {
                    if (PolarAngle.IsEditable)
                    {
                        PolarAngle.IsEdited = IsProfilePropertyChanged(_movement.PolarAngle.Value, PolarAngle.Value);
                    }
                    break;
                }

                case "AdditionalInertia":
                {
                    if (AdditionalInertia.IsEditable)
                    {
                        AdditionalInertia.IsEdited = IsProfilePropertyChanged(_movement.AdditionalInertia.Value, AdditionalInertia.Value);
                    }

                    break;
                }

                case "AdditionalForce":
                {
                    if (AdditionalForce.IsEditable)
                    {
                        AdditionalForce.IsEdited = IsProfilePropertyChanged(_movement.AdditionalForce.Value, AdditionalForce.Value);
                    }

                    break;
                }

                case "AdditionalTorque":
                {
                    if (AdditionalTorque.IsEditable)
                    {
                        AdditionalTorque.IsEdited = IsProfilePropertyChanged(_movement.AdditionalTorque.Value, AdditionalTorque.Value);
                    }

                    break;
                }

                case "AdditionalAngle":
                {
                    if (AdditionalAngle.IsEditable)
                    {
                        AdditionalAngle.IsEdited = IsProfilePropertyChanged(_movement.AdditionalAngle.Value, AdditionalAngle.Value);
                    }

                    break;
                }
            }

            // Runs only at exactly three pins; below that the method ends after the switch.
            // Editability is first narrowed to values whose pin is visible, and only then are pins
            // reset: Duration and MaxVelocity always visible, Distance and Acceleration visible
            // unless Stepwise is on, with a null Stepwise counting as off. Example: with Stepwise
            // off and Distance's pin hidden, Distance becomes non-editable, then gets its pin back
            // while staying non-editable.
            if (SumOfPins == 3)
            {
                Distance.IsEditable = Distance.IsPinVisible && Distance.IsEditable;
                Duration.IsEditable = Duration.IsPinVisible && Duration.IsEditable;
                MaxVelocity.IsEditable = MaxVelocity.IsPinVisible && MaxVelocity.IsEditable;
                Acceleration.IsEditable = Acceleration.IsPinVisible && Acceleration.IsEditable;
                Distance.IsPinVisible = !(Stepwise?.Value ?? false);
                Duration.IsPinVisible = true;
                MaxVelocity.IsPinVisible = true;
                Acceleration.IsPinVisible = !(Stepwise?.Value ?? false);
                return;
            }
        }

        /// <summary>
        /// Records whether prop1 differs from the domain value prop0. If it changed while its pin
        /// is hidden, the pin is shown and counted on movement, but only while fewer than three
        /// pins are counted. Example: SumOfPins 2 and a changed hidden Distance gives a visible pin
        /// and SumOfPins 3. At 3, the change is still marked but no pin appears.
        /// </summary>
        private void SetPin(UiMovement movement, PinableDouble prop0, NullablePinnableDouble prop1, out bool isChanged)
        {
            CheckChanged(prop0, prop1, out isChanged);
            if (!prop1.IsPinVisible && isChanged)
            {
                if (movement.SumOfPins < 3)
                {
                    prop1.IsPinVisible = true;
                    movement.SumOfPins++;
                }
            }
        }

        /// <summary>
        /// Sets isChanged from IsProfilePropertyChanged. When the value changed and the domain
        /// value was editable, the recalculation flag is overwritten by a second
        /// Compare.Double.IsEqual check with an extra argument, so it can also be reset to false. A
        /// null new value counts as 0 there. Example: snapshot 2.0 and new null is a change, and
        /// 2.0 against 0 is unequal, so the flag becomes true. The edited mark is written only on
        /// an editable view value.
        /// </summary>
        private void CheckChanged(PinableDouble prop0, NullablePinnableDouble prop1, out bool isChanged)
        {
            isChanged = IsProfilePropertyChanged(prop0.Value, prop1.Value);
            if (isChanged && prop0.IsEditable)
            {
                RecalculationNeedsInCaseOfJerk = !Compare.Double.IsEqual(prop0.Value, prop1.Value.GetValueOrDefault(), 7);
            }

            if (prop1.IsEditable)
            {
                prop1.IsEdited = isChanged;
            }
        }

        /// <summary>
        /// Clears the edited mark on four values. Callers pass the core values other than the one
        /// that just changed.
        /// </summary>
        private void SetOtherPropertiesUnedited(NullablePinnableDouble par0, NullablePinnableDouble par1, NullablePinnableDouble par2, NullablePinnableDouble par3)
        {
            par0.IsEdited = false;
            par1.IsEdited = false;
            par2.IsEdited = false;
            par3.IsEdited = false;
        }

        /// <summary>
        /// Decides whether a value differs from its snapshot, treating null and NaN as the same
        /// empty state. Both null gives false, and NaN against null in either order gives false. A
        /// number against null in either order gives true; otherwise the two numbers are compared
        /// with Compare.Double.IsEqual. Example: 1.5 against null is a change, NaN against null is
        /// not.
        /// </summary>
        private bool IsProfilePropertyChanged(double? first, double? second)
        {
            if (!first.HasValue && !second.HasValue)
            {
                return false;
            }

            // At least one side has a value here, so second.Value is read only when first is null
            // and second must therefore hold a value.
            if (first.HasValue && double.IsNaN(first.Value) && !second.HasValue || (!first.HasValue && double.IsNaN(second.Value)))
            {
                return false;
            }

            // After the checks above, a null first means second holds a non-NaN number, which
            // counts as a change.
            if ((first.HasValue && !second.HasValue) || (!first.HasValue))
            {
                return true;
            }

            // Both sides hold values here, so the difference is left to Compare.Double.IsEqual.
            return !Compare.Double.IsEqual(first.Value, second.Value);
        }

        /// <summary>
        /// Reads the value of the property named <paramref name="propertyName"/>, as the editor does for the cell that changed.
        /// </summary>
        public T GetPropertyValue<T>(string propertyName) => (T)GetType().GetProperty(propertyName)?.GetValue(this);

        #endregion
    }
}
