/*
 * Gathers the signal-connection check results for encoder counts, DQ ports, analog signal
 * interface usage of Cu and Smc40 slot 2 usage, together with a nested
 * DmsSafetyEncoderValidationResults. GetSumState passes the six check results plus the nested
 * SumState to SumStateCalculator. NumberDqPortsSupported, MoreThanTwoEncodersInAxis and
 * TooManyUnusedSmc40 are carried along but do not enter the sum. Most properties have public
 * setters, so a result can be built with the parameterless constructor and filled in afterwards.
 * TooManyUnusedSmc40 and the nested result are set only in constructors. Clone, Equals,
 * GetHashCode and GetObjectData all cover the same ten values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Cable.DomainModel
{
    /// <summary>
    /// This class is not sealed and GetObjectData is virtual. A subclass can therefore add its own
    /// entries by overriding GetObjectData and providing its own protected serialization
    /// constructor.
    /// </summary>
    [Serializable]
    public class OverallSignalConnValidationResult : EqualityComparerBase<OverallSignalConnValidationResult>, ICloneable<OverallSignalConnValidationResult>, ISerializable
    {
        #region properties

        public ValidationResult OkMaxEncoderCount { get; set; }

        public ValidationResult OkMaxEncoderCountPerAxis { get; set; }

        public ValidationResult OkMaxEncoderCountOnDqPort { get; set; }

        public int NumberDqPortsSupported { get; set; }

        public ValidationResult OkDqSupported { get; set; }

        public ValidationResult OkAnalogSignalInterfaceUsageOfCu { get; set; }

        public bool MoreThanTwoEncodersInAxis { get; set; }

        public ValidationResult OkSmc40Slot2Usage { get; set; }
        
        /// <summary>
        /// With a private setter, outside code can set this only through the ten-argument
        /// constructor; the other two constructors set it to false.
        /// </summary>
        public bool TooManyUnusedSmc40 { get; private set; }

        public DmsSafetyEncoderValidationResults DmsSafetyEncoderValidationResults { get; }

        #endregion

        /// <summary>
        /// Every check starts as Ok, the count as 0 and both flags as false. Until a setter changes
        /// something, GetSumState receives seven Ok inputs.
        /// </summary>
        public OverallSignalConnValidationResult()
        {
            OkMaxEncoderCount = ValidationResult.Ok;
            OkMaxEncoderCountPerAxis = ValidationResult.Ok;
            OkMaxEncoderCountOnDqPort = ValidationResult.Ok;
            NumberDqPortsSupported = 0;
            OkDqSupported = ValidationResult.Ok;
            OkAnalogSignalInterfaceUsageOfCu = ValidationResult.Ok;
            MoreThanTwoEncodersInAxis = false;
            OkSmc40Slot2Usage = ValidationResult.Ok;
            TooManyUnusedSmc40 = false;
            DmsSafetyEncoderValidationResults = new DmsSafetyEncoderValidationResults(ValidationResult.Ok);
        }

        /// <summary>
        /// The parameter okMaxEncoderCountOnAxis feeds OkMaxEncoderCountPerAxis. The nested result
        /// is stored as given rather than copied; since its properties are get-only, sharing it is
        /// enough. GetSumState and Clone call into it, so it needs a non-null value.
        /// </summary>
        public OverallSignalConnValidationResult(
            ValidationResult okMaxEncoderCount,
            ValidationResult okMaxEncoderCountOnAxis, 
            ValidationResult okMaxEncoderCountOnDqPort,
            int numberDqPortsSupported,
            ValidationResult okDqSupported,
            ValidationResult okAnalogSignalInterfaceUsageOfCu, 
            bool moreThanTwoEncodersInAxis, 
            ValidationResult okSmc40Slot2Usage, 
            bool tooManyUnusedSmc40, 
            DmsSafetyEncoderValidationResults dmsSafetyEncoderValidationResults)
        {
            OkMaxEncoderCount = okMaxEncoderCount;
            OkMaxEncoderCountPerAxis = okMaxEncoderCountOnAxis;
            OkMaxEncoderCountOnDqPort = okMaxEncoderCountOnDqPort;
            NumberDqPortsSupported = numberDqPortsSupported;
            OkDqSupported = okDqSupported;
            OkAnalogSignalInterfaceUsageOfCu = okAnalogSignalInterfaceUsageOfCu;
            MoreThanTwoEncodersInAxis = moreThanTwoEncodersInAxis;
            OkSmc40Slot2Usage = okSmc40Slot2Usage;
            TooManyUnusedSmc40 = tooManyUnusedSmc40;
            DmsSafetyEncoderValidationResults = dmsSafetyEncoderValidationResults;
        }

        /// <summary>
        /// Spreads one value over all six checks and, through the nested single-value constructor,
        /// over the five nested checks. The count stays 0 and both flags false, so all seven inputs
        /// GetSumState passes on equal the given value.
        /// </summary>
        public OverallSignalConnValidationResult(ValidationResult validationResult)
        {
            OkMaxEncoderCount = validationResult;
            OkMaxEncoderCountPerAxis = validationResult;
            OkMaxEncoderCountOnDqPort = validationResult;
            NumberDqPortsSupported = 0;
            OkDqSupported = validationResult;
            OkAnalogSignalInterfaceUsageOfCu = validationResult;
            MoreThanTwoEncodersInAxis = false;
            OkSmc40Slot2Usage = validationResult;
            TooManyUnusedSmc40 = false;
            DmsSafetyEncoderValidationResults = new DmsSafetyEncoderValidationResults(validationResult);
        }

        /// <summary>
        /// The seven entries are the six checks of this class plus the nested SumState, which
        /// itself combines five checks. A change in any of those eleven values can therefore change
        /// the result.
        /// </summary>
        public ValidationResult GetSumState()
        {
            return SumStateCalculator.GetSumState(new List<ValidationResult>
            {
                OkMaxEncoderCount,
                OkMaxEncoderCountPerAxis,
                OkMaxEncoderCountOnDqPort,
                OkDqSupported,
                OkAnalogSignalInterfaceUsageOfCu,
                OkSmc40Slot2Usage,
                DmsSafetyEncoderValidationResults.SumState
            });
        }

        protected OverallSignalConnValidationResult(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException(nameof(info), "serialization info is null");

            // The six plain checks are read through StateSerializer.Deserialize using the nameof
            // keys that GetObjectData writes. Renaming one of these properties changes the key it
            // looks for.
            OkMaxEncoderCount = StateSerializer.Deserialize(info, context, nameof(OkMaxEncoderCount));
            OkMaxEncoderCountPerAxis =  StateSerializer.Deserialize(info, context, nameof(OkMaxEncoderCountPerAxis));
            OkMaxEncoderCountOnDqPort =  StateSerializer.Deserialize(info, context, nameof(OkMaxEncoderCountOnDqPort));

            // If no DmsSafetyEncoderValidationResults entry is found, the check after the loop sets
            // an all-Ok result. GetSumState, Clone and GetObjectData need a value there, so keep
            // that fallback in mind when changing this loop.
            var enumerator = info.GetEnumerator();
            // The count and the two flags are assigned only when their entries are present. When
            // an entry is absent, the value stays at 0 or false.
            while (enumerator.MoveNext())
            {
                var entry = enumerator.Current;

                if (entry.Name == nameof(NumberDqPortsSupported))
                {
                    // The as cast turns a stored null, or a value of another type, into 0 here and
                    // into false for the two flags.
                    NumberDqPortsSupported = info.GetValue(nameof(NumberDqPortsSupported), typeof(int)) as int? ?? 0;
                }
                if (entry.Name == nameof(MoreThanTwoEncodersInAxis))
                {
                    MoreThanTwoEncodersInAxis = info.GetValue(nameof(MoreThanTwoEncodersInAxis), typeof(bool)) as bool? ?? false;
                }
                if (entry.Name == nameof(TooManyUnusedSmc40))
                {
                    TooManyUnusedSmc40 = info.GetValue(nameof(TooManyUnusedSmc40), typeof(bool)) as bool? ?? false;
                }
                if (entry.Name == nameof(DmsSafetyEncoderValidationResults))
                {
                    // A stored null, or a value that does not cast to the nested type, is replaced
                    // by an all-Ok instance.
                    var dmsSafetyEncoderValidationResults =  info.GetValue(nameof(DmsSafetyEncoderValidationResults), typeof(DmsSafetyEncoderValidationResults)) as DmsSafetyEncoderValidationResults;
                    DmsSafetyEncoderValidationResults  = dmsSafetyEncoderValidationResults ??
                                                         new DmsSafetyEncoderValidationResults(ValidationResult.Ok);
                }
            }

            if (DmsSafetyEncoderValidationResults == null)
                DmsSafetyEncoderValidationResults = new DmsSafetyEncoderValidationResults(ValidationResult.Ok);

            OkDqSupported =  StateSerializer.Deserialize(info, context, nameof(OkDqSupported));
            OkAnalogSignalInterfaceUsageOfCu =  StateSerializer.Deserialize(info, context, nameof(OkAnalogSignalInterfaceUsageOfCu));
            OkSmc40Slot2Usage =  StateSerializer.Deserialize(info, context, nameof(OkSmc40Slot2Usage));
        }

        public OverallSignalConnValidationResult Clone()
        {
            // The nested result goes through its own Clone, while the other values are passed on
            // as they stand. The copy equals this instance under Equals.
            return new OverallSignalConnValidationResult(OkMaxEncoderCount,
                OkMaxEncoderCountPerAxis,
                OkMaxEncoderCountOnDqPort, NumberDqPortsSupported,
                OkDqSupported,
                OkAnalogSignalInterfaceUsageOfCu,
                MoreThanTwoEncodersInAxis,
                OkSmc40Slot2Usage,
                TooManyUnusedSmc40,
                DmsSafetyEncoderValidationResults.Clone());
        }

        public override bool Equals(object obj)
        {
            // Testing reference equality first means comparing an instance with itself skips all
            // ten field checks.
            if (ReferenceEquals(this, obj))
                return true;

            if (obj == null)
                return false;

            var p = obj as OverallSignalConnValidationResult;
            if (ReferenceEquals(p, null))
                return false;

            if (OkMaxEncoderCount != p.OkMaxEncoderCount) return false;
            if (OkMaxEncoderCountPerAxis != p.OkMaxEncoderCountPerAxis) return false;
            if (OkMaxEncoderCountOnDqPort != p.OkMaxEncoderCountOnDqPort) return false;
            if (NumberDqPortsSupported != p.NumberDqPortsSupported) return false;
            if (OkDqSupported != p.OkDqSupported) return false;
            if (OkAnalogSignalInterfaceUsageOfCu != p.OkAnalogSignalInterfaceUsageOfCu) return false;
            if (MoreThanTwoEncodersInAxis != p.MoreThanTwoEncodersInAxis) return false;
            if (OkSmc40Slot2Usage != p.OkSmc40Slot2Usage) return false;
            if (TooManyUnusedSmc40 != p.TooManyUnusedSmc40) return false;
            // EqualityComparer.Default treats two null nested results as equal and a single null
            // as unequal. Otherwise it calls the nested Equals, which compares the five nested
            // checks.
            if(!EqualityComparer<DmsSafetyEncoderValidationResults>.Default.Equals(DmsSafetyEncoderValidationResults, p.DmsSafetyEncoderValidationResults))return false;
            return true;
        }

        /// <summary>
        /// Adds the ten values that Equals compares. Because most properties are settable, setting
        /// one changes the hash, so an instance should not be changed while it is a key in a
        /// hash-based collection.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add<ValidationResult>(OkMaxEncoderCount);
            hash.Add<ValidationResult>(OkMaxEncoderCountPerAxis);
            hash.Add<ValidationResult>(OkMaxEncoderCountOnDqPort);
            hash.Add<int>(NumberDqPortsSupported);
            hash.Add<ValidationResult>(OkDqSupported);
            hash.Add<ValidationResult>(OkAnalogSignalInterfaceUsageOfCu);
            hash.Add<bool>(MoreThanTwoEncodersInAxis);
            hash.Add<ValidationResult>(OkSmc40Slot2Usage);
            hash.Add<bool>(TooManyUnusedSmc40);
            hash.Add<DmsSafetyEncoderValidationResults>(DmsSafetyEncoderValidationResults);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Writes ten entries keyed by nameof, matching the keys the protected constructor reads.
        /// The nested result is written under its declared type, so a formatter serializes it
        /// through its own GetObjectData.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException(nameof(info), "serialization info is null");

            info.AddValue(nameof(OkMaxEncoderCount), OkMaxEncoderCount, OkMaxEncoderCount.GetType());
            info.AddValue(nameof(OkMaxEncoderCountPerAxis), OkMaxEncoderCountPerAxis, OkMaxEncoderCountPerAxis.GetType());
            info.AddValue(nameof(OkMaxEncoderCountOnDqPort), OkMaxEncoderCountOnDqPort, OkMaxEncoderCountOnDqPort.GetType());
            info.AddValue(nameof(NumberDqPortsSupported), NumberDqPortsSupported, typeof(int));
            info.AddValue(nameof(OkDqSupported), OkDqSupported, OkDqSupported.GetType());
            info.AddValue(nameof(OkAnalogSignalInterfaceUsageOfCu), OkAnalogSignalInterfaceUsageOfCu, OkAnalogSignalInterfaceUsageOfCu.GetType());
            info.AddValue(nameof(MoreThanTwoEncodersInAxis), MoreThanTwoEncodersInAxis, MoreThanTwoEncodersInAxis.GetType());
            info.AddValue(nameof(OkSmc40Slot2Usage), OkSmc40Slot2Usage, OkSmc40Slot2Usage.GetType());
            info.AddValue(nameof(TooManyUnusedSmc40), TooManyUnusedSmc40, TooManyUnusedSmc40.GetType());
            info.AddValue(nameof(DmsSafetyEncoderValidationResults), DmsSafetyEncoderValidationResults, typeof(DmsSafetyEncoderValidationResults));
        }


    }
}
