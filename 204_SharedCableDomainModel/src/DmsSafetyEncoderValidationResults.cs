/*
 * Holds the outcomes of five encoder-safety checks, split into single-encoder and dual-encoder
 * cases, as one value that cannot change after construction. The values come in either one by one
 * through the JSON constructor or all at once through the single-value constructor. SumState
 * passes all five to SumStateCalculator each time it is read. Equals and GetHashCode both use
 * exactly these five values, so two instances built from the same values compare equal and hash
 * alike. GetObjectData writes one entry per property under its nameof key, and the protected
 * constructor reads those same keys back, so the two must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Cable.DomainModel
{
    /// <summary>
    /// Every property is get-only and is set only in a constructor. Because an instance never
    /// changes afterwards, Clone can copy the values directly and an instance can serve as a hash
    /// key.
    /// </summary>
    [Serializable]
    public sealed class DmsSafetyEncoderValidationResults :
        EqualityComparerBase<DmsSafetyEncoderValidationResults>, ICloneable<DmsSafetyEncoderValidationResults>, ISerializable
    {
        #region properties

        public ValidationResult OkSingleEncoderSafetyAnyEncoders { get; }

        public ValidationResult OkSingleEncoderSafetySafeDmsRequired { get; }

        public ValidationResult OkDualEncoderSafetyEnoughEncoders { get; }

        public ValidationResult OkDualEncoderSafetyOneSafeDmsRequired { get; }

        public ValidationResult OkDualEncoderSafetyTwoSafeDmsRequired { get; }

        /// <summary>
        /// A new list of the five checks is built on every read, so the sum always reflects the
        /// current values. A check added to the class must also be added here, or it will not
        /// affect the sum.
        /// </summary>
        public ValidationResult SumState => SumStateCalculator.GetSumState(new List<ValidationResult>
        {
            OkSingleEncoderSafetyAnyEncoders,
            OkSingleEncoderSafetySafeDmsRequired,
            OkDualEncoderSafetyEnoughEncoders,
            OkDualEncoderSafetyOneSafeDmsRequired,
            OkDualEncoderSafetyTwoSafeDmsRequired
        });

        #endregion

        /// <summary>
        /// Json.NET matches these parameter names to the JSON property names. If a parameter were
        /// renamed without its property, that value would arrive as the parameter type's default.
        /// </summary>
        [JsonConstructor]
        public DmsSafetyEncoderValidationResults(
            ValidationResult okSingleEncoderSafetyAnyEncoders,
            ValidationResult okSingleEncoderSafetySafeDmsRequired,
            ValidationResult okDualEncoderSafetyEnoughEncoders,
            ValidationResult okDualEncoderSafetyOneSafeDmsRequired,
            ValidationResult okDualEncoderSafetyTwoSafeDmsRequired)
        {
            OkSingleEncoderSafetyAnyEncoders = okSingleEncoderSafetyAnyEncoders;
            OkSingleEncoderSafetySafeDmsRequired = okSingleEncoderSafetySafeDmsRequired;
            OkDualEncoderSafetyEnoughEncoders = okDualEncoderSafetyEnoughEncoders;
            OkDualEncoderSafetyOneSafeDmsRequired = okDualEncoderSafetyOneSafeDmsRequired;
            OkDualEncoderSafetyTwoSafeDmsRequired = okDualEncoderSafetyTwoSafeDmsRequired;
        }

        /// <summary>
        /// Gives all five checks the same value. For example, passing ValidationResult.Ok makes
        /// every input to SumState Ok.
        /// </summary>
        public DmsSafetyEncoderValidationResults(ValidationResult overallResult)
        {
            OkSingleEncoderSafetyAnyEncoders = overallResult;
            OkSingleEncoderSafetySafeDmsRequired = overallResult;
            OkDualEncoderSafetyEnoughEncoders = overallResult;
            OkDualEncoderSafetyOneSafeDmsRequired = overallResult;
            OkDualEncoderSafetyTwoSafeDmsRequired = overallResult;
        }

        /// <summary>
        /// Passes the five current values to the JSON constructor, giving a new instance that is
        /// equal to this one under Equals.
        /// </summary>
        public DmsSafetyEncoderValidationResults Clone()
        {
            return new DmsSafetyEncoderValidationResults(OkSingleEncoderSafetyAnyEncoders, OkSingleEncoderSafetySafeDmsRequired,OkDualEncoderSafetyEnoughEncoders, OkDualEncoderSafetyOneSafeDmsRequired,OkDualEncoderSafetyTwoSafeDmsRequired);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;

            var p = obj as DmsSafetyEncoderValidationResults;
            if (ReferenceEquals(p, null))
                return false;

            // A single differing check makes the instances unequal, even when both would produce
            // the same SumState.
            if (OkSingleEncoderSafetyAnyEncoders != p.OkSingleEncoderSafetyAnyEncoders) return false;
            if(OkSingleEncoderSafetySafeDmsRequired != p.OkSingleEncoderSafetySafeDmsRequired) return false;
            if (OkDualEncoderSafetyEnoughEncoders != p.OkDualEncoderSafetyEnoughEncoders) return false;
            if (OkDualEncoderSafetyOneSafeDmsRequired != p.OkDualEncoderSafetyOneSafeDmsRequired) return false;
            if(OkDualEncoderSafetyTwoSafeDmsRequired != p.OkDualEncoderSafetyTwoSafeDmsRequired) return false;

            return true;
        }

        /// <summary>
        /// Fills the properties by walking the stored entries rather than asking for each key, so a
        /// missing entry raises no exception. That property then keeps its type default, while a
        /// stored null is replaced by ValidationResult.Ok.
        /// </summary>
        protected DmsSafetyEncoderValidationResults(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException(nameof(info), "SerializationInfo is null!");

            var enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var entry = enumerator.Current;

                switch (entry.Name)
                {
                    case nameof(OkSingleEncoderSafetyAnyEncoders):
                        OkSingleEncoderSafetyAnyEncoders = (ValidationResult)(info.GetValue(nameof(OkSingleEncoderSafetyAnyEncoders), typeof(ValidationResult)) ?? ValidationResult.Ok);
                        break;
                    case nameof(OkSingleEncoderSafetySafeDmsRequired):
                        OkSingleEncoderSafetySafeDmsRequired = (ValidationResult)(info.GetValue(nameof(OkSingleEncoderSafetySafeDmsRequired), typeof(ValidationResult)) ?? ValidationResult.Ok);
                        break;
                    case nameof(OkDualEncoderSafetyEnoughEncoders):
                        OkDualEncoderSafetyEnoughEncoders = (ValidationResult)(info.GetValue(nameof(OkDualEncoderSafetyEnoughEncoders), typeof(ValidationResult)) ?? ValidationResult.Ok);
                        break;
                    case nameof(OkDualEncoderSafetyOneSafeDmsRequired):
                        OkDualEncoderSafetyOneSafeDmsRequired = (ValidationResult)(info.GetValue(nameof(OkDualEncoderSafetyOneSafeDmsRequired), typeof(ValidationResult))?? ValidationResult.Ok);
                        break;
                    case nameof(OkDualEncoderSafetyTwoSafeDmsRequired):
                        OkDualEncoderSafetyTwoSafeDmsRequired = (ValidationResult)(info.GetValue(nameof(OkDualEncoderSafetyTwoSafeDmsRequired), typeof(ValidationResult))?? ValidationResult.Ok);
                        break;
                    // Entries whose name matches no property are skipped without error. As a
                    // result, data written under an old property name reads nothing back after a
                    // rename.
                    default:
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Hashes the same five values that Equals compares, so equal instances always get equal
        /// hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(OkSingleEncoderSafetyAnyEncoders, OkSingleEncoderSafetySafeDmsRequired, OkDualEncoderSafetyEnoughEncoders, OkDualEncoderSafetyOneSafeDmsRequired, OkDualEncoderSafetyTwoSafeDmsRequired);
        }

        /// <summary>
        /// Stores each check under its nameof key, which is the key the protected constructor
        /// matches on. Each value is recorded with its runtime type.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException(nameof(info), "serialization info is null");

            info.AddValue(nameof(OkSingleEncoderSafetyAnyEncoders), OkSingleEncoderSafetyAnyEncoders, OkSingleEncoderSafetyAnyEncoders.GetType());
            info.AddValue(nameof(OkSingleEncoderSafetySafeDmsRequired), OkSingleEncoderSafetySafeDmsRequired, OkSingleEncoderSafetySafeDmsRequired.GetType());
            info.AddValue(nameof(OkDualEncoderSafetyEnoughEncoders), OkDualEncoderSafetyEnoughEncoders, OkDualEncoderSafetyEnoughEncoders.GetType());
            info.AddValue(nameof(OkDualEncoderSafetyOneSafeDmsRequired), OkDualEncoderSafetyOneSafeDmsRequired, OkDualEncoderSafetyOneSafeDmsRequired.GetType());
            info.AddValue(nameof(OkDualEncoderSafetyTwoSafeDmsRequired), OkDualEncoderSafetyTwoSafeDmsRequired, OkDualEncoderSafetyTwoSafeDmsRequired.GetType());
        }
    }
}
