/*
 * Holds one validation result for each of five linear-motor dimensioning specifications and folds
 * them into SumState. An instance starts with all results Ok, one shared result, five separate
 * results, or values read back from SerializationInfo. GetObjectData writes each result under its
 * property name, and the serialization constructor matches those names while walking the entries.
 * Equals and GetHashCode cover the same five results.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Shared.Motor.DomainModel.LinearMotor
{
    /// <summary>
    /// Class for storing the validation results of the selected dimensioning specifications.
    /// </summary>
    [Serializable]
    public class LinearMotorStatusDimSpecs : EqualityComparerBase<LinearMotorStatusDimSpecs>, ISerializable
    {
        /// <summary>
        /// Ok-Reason for the cooling method to not use.
        /// </summary>
        public ValidationResult Ok_CoolingMethod { get; }

        /// <summary>
        /// Ok-Reason for required Traversing distance to not use.
        /// </summary>
        public ValidationResult Ok_TraversingDistance { get; }

        /// <summary>
        /// Ok-Reason to not use the precision cooling network.
        /// </summary>
        public ValidationResult Ok_PrecisionCooler { get; }

        /// <summary>
        /// Ok-Reason for the secondary section configuration to not use.
        /// </summary>
        public ValidationResult Ok_SecondaryConfig { get; }

        /// <summary>
        /// Ok-Reason for air gap of the linear motor to not use.
        /// </summary>
        public ValidationResult Ok_AirGap { get; }

        /// <summary>
        /// Neutral status: all five results start as ValidationResult.Ok, so SumState folds only Ok
        /// values.
        /// </summary>
        public LinearMotorStatusDimSpecs()
        {
            Ok_CoolingMethod = ValidationResult.Ok;
            Ok_TraversingDistance = ValidationResult.Ok;
            Ok_PrecisionCooler = ValidationResult.Ok;
            Ok_SecondaryConfig = ValidationResult.Ok;
            Ok_AirGap = ValidationResult.Ok;
        }

        /// <summary>
        /// Copies one result into all five slots; LinearMotorDimensioningStatus uses this when it
        /// is built from a single result.
        /// </summary>
        public LinearMotorStatusDimSpecs(ValidationResult result)
        {
            Ok_CoolingMethod = result;
            Ok_TraversingDistance = result;
            Ok_PrecisionCooler = result;
            Ok_SecondaryConfig = result;
            Ok_AirGap = result;
        }

        public LinearMotorStatusDimSpecs(ValidationResult okCoolingMethod,
                                         ValidationResult okTraversingDistance,
                                         ValidationResult okPrecisionCooler,
                                         ValidationResult okSecondaryConfig,
                                         ValidationResult okAirGap)
        {
            Ok_CoolingMethod = okCoolingMethod;
            Ok_TraversingDistance = okTraversingDistance;
            Ok_PrecisionCooler = okPrecisionCooler;
            Ok_SecondaryConfig = okSecondaryConfig;
            Ok_AirGap = okAirGap;
        }

        /// <summary>
        /// A null info returns early without setting any property explicitly. An entry name missing
        /// from info leaves that property as initialized by the runtime, not as
        /// ValidationResult.Ok.
        /// </summary>
        public LinearMotorStatusDimSpecs(SerializationInfo info, StreamingContext context)
        {
            if (info is null)
            {
                return;
            }

            // Walking the entries avoids calling GetValue for a name that is absent, which would
            // throw SerializationException. It also lets this constructor read from an info shared
            // with the other status groups.
            foreach (SerializationEntry entry in info)
            {
                // Names that belong to other groups match no case and are skipped.
                switch (entry.Name)
                {
                    case nameof(Ok_CoolingMethod):
                        Ok_CoolingMethod = (ValidationResult)info.GetValue(nameof(Ok_CoolingMethod), Ok_CoolingMethod.GetType())!;
                        break;
                    case nameof(Ok_TraversingDistance):
                        Ok_TraversingDistance = (ValidationResult)info.GetValue(nameof(Ok_TraversingDistance), Ok_TraversingDistance.GetType())!;
                        break;
                    case nameof(Ok_PrecisionCooler):
                        Ok_PrecisionCooler = (ValidationResult)info.GetValue(nameof(Ok_PrecisionCooler), Ok_PrecisionCooler.GetType())!;
                        break;
                    case nameof(Ok_SecondaryConfig):
                        Ok_SecondaryConfig = (ValidationResult)info.GetValue(nameof(Ok_SecondaryConfig), Ok_SecondaryConfig.GetType())!;
                        break;
                    case nameof(Ok_AirGap):
                        Ok_AirGap = (ValidationResult)info.GetValue(nameof(Ok_AirGap), Ok_AirGap.GetType())!;
                        break;
                }
            }
        }

        /// <summary>
        /// Throws on a null info, unlike the reading constructor, which returns early.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info is null)
            {
                throw new ArgumentNullException(nameof(info), "serialization info is null");
            }

            info.AddValue(nameof(Ok_CoolingMethod), Ok_CoolingMethod, Ok_CoolingMethod.GetType());
            info.AddValue(nameof(Ok_TraversingDistance), Ok_TraversingDistance, Ok_TraversingDistance.GetType());
            info.AddValue(nameof(Ok_PrecisionCooler), Ok_PrecisionCooler, Ok_PrecisionCooler.GetType());
            info.AddValue(nameof(Ok_SecondaryConfig), Ok_SecondaryConfig, Ok_SecondaryConfig.GetType());
            info.AddValue(nameof(Ok_AirGap), Ok_AirGap, Ok_AirGap.GetType());
        }

        /// <summary>
        /// Determines the state of the specifications by using SumStateCalculator.
        /// </summary>
        public ValidationResult SumState =>
            new List<ValidationResult> { Ok_CoolingMethod, Ok_TraversingDistance, Ok_PrecisionCooler, Ok_SecondaryConfig, Ok_AirGap }.GetSumState();

        /// <summary>
        /// Requires the exact runtime type rather than an is check, so an instance of a derived
        /// type never equals a LinearMotorStatusDimSpecs. The first differing result decides false.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (obj is null)
            {
                return false;
            }
            if (typeof(LinearMotorStatusDimSpecs) != obj.GetType())
            {
                return false;
            }
            LinearMotorStatusDimSpecs dimspecs = (LinearMotorStatusDimSpecs)obj;
            if (Ok_CoolingMethod != dimspecs.Ok_CoolingMethod)
            {
                return false;
            }
            if (Ok_TraversingDistance != dimspecs.Ok_TraversingDistance)
            {
                return false;
            }
            if (Ok_PrecisionCooler != dimspecs.Ok_PrecisionCooler)
            {
                return false;
            }
            if (Ok_SecondaryConfig != dimspecs.Ok_SecondaryConfig)
            {
                return false;
            }
            if (Ok_AirGap != dimspecs.Ok_AirGap)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Combines the same five results that Equals compares, in the same order.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(Ok_CoolingMethod, Ok_TraversingDistance, Ok_PrecisionCooler, Ok_SecondaryConfig, Ok_AirGap);
        }
    }
}
