/*
 * Holds a motion profile as an ordered list of MotionProfileMovement items plus three flags, and
 * gives it cloning, custom serialization and two kinds of comparison. The serialization
 * constructor and GetObjectData read and write the same four named entries, so those names must
 * stay in step. Equals and GetHashCode cover all three flags and the movement sequence.
 * ValueEquals instead compares movement data field by field and ignores IsValid and IsValidated.
 * After the field checks, HasDifferentNaN rejects a pair where a value is NaN in this profile's
 * movement but not in the other's.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2021_11VersionObjects {
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Shared.Common.DomainModel;

    /// <summary>
    /// With [Serializable] and ISerializable, formatters rebuild a profile through the
    /// (SerializationInfo, StreamingContext) constructor and write it through GetObjectData instead
    /// of copying fields.
    /// </summary>
    [Serializable]
    public class MotionProfile : ICloneable<MotionProfile>, ISerializable, IEquatable<MotionProfile> {
        /// <summary>
        /// Movements of a Motion Profile
        /// </summary>
        public List<MotionProfileMovement> Movements { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is valid]. 
        /// </summary>
        /// <value><c>true</c> if [is valid]; otherwise, <c>false</c>.</value>
        public bool IsValid { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [IsValidated]. 
        /// </summary>
        /// <value><c>true</c> if [IsValidated]; otherwise, <c>false</c>.</value>
        public bool IsValidated { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is deceleration visible]
        /// </summary>
        /// <value><c>true</c> if [is deceleration visible]; otherwise, <c>false</c>.</value>
        public bool IsDecelerationVisible { get; set; }

        /// <inheritdoc/>
        public MotionProfile() {
            // The list starts empty but non-null, because ValueEquals and Clone dereference
            // Movements without a null check.
            this.Movements = new List<MotionProfileMovement>();
            // A new profile is valid but not yet validated. Equals compares both flags and
            // ValueEquals ignores them, so a fresh profile and a validated copy with the same
            // movements are ValueEquals but not Equals.
            this.IsValid = true;
            this.IsValidated = false;
            this.IsDecelerationVisible = false;
        }

        /// <summary>
        /// For clone method. Creates a new object and copy all attributes from the custom MotionProfile to the the new object.
        /// </summary>
        /// <returns> New cloned motion profile object</returns>
        public MotionProfile Clone() {
            // The initializer replaces the default constructor's empty list with the result of
            // CloneList, and the three bool flags are copied as values.
            return new MotionProfile {
                Movements = this.Movements.CloneList(),
                IsValid = this.IsValid,
                IsValidated = this.IsValidated,
                IsDecelerationVisible = this.IsDecelerationVisible,
            };
        }

        /// <inheritdoc/>
        public MotionProfile(SerializationInfo info, StreamingContext context) {
            // Each name must match the one written in GetObjectData. GetValue throws
            // SerializationException for a missing name, so renaming a key on one side stops
            // stored profiles from loading.
            this.Movements = (List<MotionProfileMovement>) info.GetValue("Movements", typeof(List<MotionProfileMovement>));
            this.IsValid = (bool) info.GetValue("IsValid", typeof(bool));
            this.IsValidated = (bool) info.GetValue("IsValidated", typeof(bool));
            this.IsDecelerationVisible = (bool) info.GetValue("IsDecelerationVisible", typeof(bool));
        }

        /// <summary>
        /// Will be called when serializing.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization contect.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            // Rejects a null info before any AddValue call, so nothing is written on failure.
            if (info == null) {
                throw new ArgumentNullException("info");
            }

            // Each MotionProfileMovement in the list is then written through its own
            // GetObjectData, because it implements ISerializable.
            info.AddValue("Movements", this.Movements, typeof(List<MotionProfileMovement>));
            info.AddValue("IsValid", this.IsValid, typeof(bool));
            info.AddValue("IsValidated", this.IsValidated, typeof(bool));
            info.AddValue("IsDecelerationVisible", this.IsDecelerationVisible, typeof(bool));
        }

        /// <summary>
        /// Ignores IsValid and IsValidated, requires equal counts and IsDecelerationVisible, then
        /// pairs movements by list position. o, both lists and each movement's Name must be
        /// non-null, since they are dereferenced unchecked. Two profiles holding the same two
        /// movements in swapped order return false, because item 0 is compared with item 0.
        /// </summary>
        public bool ValueEquals(MotionProfile o) {
            // Checking the counts first keeps o.Movements[i] in range in the loop below.
            if (o.Movements.Count != this.Movements.Count) {
                return false;
            } else if (o.IsDecelerationVisible != this.IsDecelerationVisible) {
                return false;
            }

            for (int i = 0; i < this.Movements.Count; i++) {
                MotionProfileMovement thisMovement = this.Movements[i];
                MotionProfileMovement movement = o.Movements[i];

                // Key, Index, SumOfPins, RoundingType, Name and every pinable value and flag must
                // agree. A movement's IsValid, RecalculationNeedsInCaseOfJerk,
                // IsProfileSelectorValid and IsMotionDirectionValid are not checked. The chain
                // stops at the first mismatch, and HasDifferentNaN runs only after every other
                // test has passed.
                if (thisMovement.Key != movement.Key ||
                    thisMovement.Index != movement.Index ||
                    thisMovement.SumOfPins != movement.SumOfPins ||
                    thisMovement.RoundingType != movement.RoundingType ||
                    !thisMovement.Name.Equals(movement.Name) ||
                    !thisMovement.MaxVelocity.ValueEquals(movement.MaxVelocity) ||
                    !thisMovement.Acceleration.ValueEquals(movement.Acceleration) ||
                    !thisMovement.Distance.ValueEquals(movement.Distance) ||
                    !thisMovement.Position.ValueEquals(movement.Position) ||
                    !thisMovement.ConstantTime.ValueEquals(movement.ConstantTime) ||
                    !thisMovement.Duration.ValueEquals(movement.Duration) ||
                    !thisMovement.PauseTime.ValueEquals(movement.PauseTime) ||
                    !thisMovement.CumulatedTime.ValueEquals(movement.CumulatedTime) ||
                    !thisMovement.Deceleration.ValueEquals(movement.Deceleration) ||
                    !thisMovement.AccelerationTime.ValueEquals(movement.AccelerationTime) ||
                    !thisMovement.Jerk.ValueEquals(movement.Jerk) ||
                    !thisMovement.RoundingTime.ValueEquals(movement.RoundingTime) ||
                    !thisMovement.DecelerationTime.ValueEquals(movement.DecelerationTime) ||
                    !thisMovement.AdditionalMass.ValueEquals(movement.AdditionalMass) ||
                    !thisMovement.AdditionalForce.ValueEquals(movement.AdditionalForce) ||
                    !thisMovement.AdditionalInertia.ValueEquals(movement.AdditionalInertia) ||
                    !thisMovement.AdditionalTorque.ValueEquals(movement.AdditionalTorque) ||
                    !thisMovement.AdditionalAngle.ValueEquals(movement.AdditionalAngle) ||
                    !thisMovement.BrakeInPause.Equals(movement.BrakeInPause) ||
                    !thisMovement.Trapezoid.Equals(movement.Trapezoid) ||
                    !thisMovement.Triangle.Equals(movement.Triangle) ||
                    !thisMovement.Stepwise.Equals(movement.Stepwise) ||
                    !thisMovement.IsBackWard.Equals(movement.IsBackWard) ||
                    HasDifferentNaN(thisMovement, movement)) {
                    return false;
                }
            }

            // Also reached when both lists are empty and IsDecelerationVisible matches.
            return true;
        }

        /// <summary>
        /// Returns true only when one of the eighteen listed PinableDouble values is NaN on
        /// thisMovement and not NaN on otherMovement. For example, if MaxVelocity is NaN here and 5
        /// there, the first test is false, every nested block is skipped and control reaches return
        /// true.
        /// </summary>
        private bool HasDifferentNaN(MotionProfileMovement thisMovement, MotionProfileMovement otherMovement) {
            bool HasDifferentNaNValues()
            {
                if (!(double.IsNaN(thisMovement.MaxVelocity.Value) && !double.IsNaN(otherMovement.MaxVelocity.Value))) {
                    if (!(double.IsNaN(thisMovement.Acceleration.Value) && !double.IsNaN(otherMovement.Acceleration.Value))) {
                        if (!(double.IsNaN(thisMovement.Jerk.Value) && !double.IsNaN(otherMovement.Jerk.Value))) {
                            if (!(double.IsNaN(thisMovement.RoundingTime.Value) && !double.IsNaN(otherMovement.RoundingTime.Value))) {
                                if (!(double.IsNaN(thisMovement.Distance.Value) && !double.IsNaN(otherMovement.Distance.Value))) {
                                    if (!(double.IsNaN(thisMovement.Position.Value) && !double.IsNaN(otherMovement.Position.Value))) {
                                        if (!(double.IsNaN(thisMovement.ConstantTime.Value) && !double.IsNaN(otherMovement.ConstantTime.Value))) {
                                            if (!(double.IsNaN(thisMovement.Duration.Value) && !double.IsNaN(otherMovement.Duration.Value))) {
                                                if (!(double.IsNaN(thisMovement.PauseTime.Value) && !double.IsNaN(otherMovement.PauseTime.Value))) {
                                                    if (!(double.IsNaN(thisMovement.CumulatedTime.Value) && !double.IsNaN(otherMovement.CumulatedTime.Value))) {
                                                        if (!(double.IsNaN(thisMovement.Deceleration.Value) && !double.IsNaN(otherMovement.Deceleration.Value))) {
                                                            if (!(double.IsNaN(thisMovement.AccelerationTime.Value) && !double.IsNaN(otherMovement.AccelerationTime.Value))) {
                                                                if (!(double.IsNaN(thisMovement.DecelerationTime.Value) && !double.IsNaN(otherMovement.DecelerationTime.Value))) {
                                                                    if (!(double.IsNaN(thisMovement.AdditionalMass.Value) && !double.IsNaN(otherMovement.AdditionalMass.Value))) {
                                                                        if (!(double.IsNaN(thisMovement.AdditionalForce.Value) && !double.IsNaN(otherMovement.AdditionalForce.Value))) {
                                                                            if (!(double.IsNaN(thisMovement.AdditionalInertia.Value) && !double.IsNaN(otherMovement.AdditionalInertia.Value))) {
                                                                                // Reached only when none of the first sixteen values
                                                                                // is NaN here and a number there, so the last two
                                                                                // values alone decide the result.
                                                                                return (double.IsNaN(thisMovement.AdditionalTorque.Value) && !double.IsNaN(otherMovement.AdditionalTorque.Value))
                                                                                       || (double.IsNaN(thisMovement.AdditionalAngle.Value) && !double.IsNaN(otherMovement.AdditionalAngle.Value));
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Reached as soon as any outer condition fails, meaning one of the first sixteen
                // values is NaN on thisMovement but not on otherMovement.
                return true;
            }

            return HasDifferentNaNValues();
        }

        /// <summary>Determines whether the specified object is equal to this instance.</summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns><c>true</c> if the specified object  is equal to this instance; otherwise, <c>false</c>.</returns>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj) {
            // The as cast turns null and any non-MotionProfile object into null, which the typed
            // Equals answers with false.
            return this.Equals(obj as MotionProfile);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        public bool Equals(MotionProfile other) {
            // Unlike ValueEquals, this includes IsValid and IsValidated and leaves the
            // per-movement comparison to SequenceEqualSafe. The != is a reference test, since no
            // operator is declared here.
            return other != null
                   && this.IsValid == other.IsValid
                   && this.IsValidated == other.IsValidated
                   && this.IsDecelerationVisible == other.IsDecelerationVisible
                   && this.Movements.SequenceEqualSafe(other.Movements);
        }

        /// <summary>Returns a hash code for this instance.</summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode() {
            int method;
            // Uses the same four inputs Equals compares. Every input is a settable property, so
            // changing one changes the hash, and System.HashCode is seeded per process, so the
            // value must not be persisted.
            method = HashCode.Combine<bool, bool, bool, int>(IsValid, IsValidated, IsDecelerationVisible, Movements.GetEnumerableHashCode());
            return method;
        }
    }
}
