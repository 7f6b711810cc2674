using System;
using Shared.Common.DomainModel;

namespace Shared.CE.DomainModel.Validation
{
    /// <summary>
    /// Validation values
    /// </summary>
    public sealed record AssignmentValidationValues : ICloneable<AssignmentValidationValues>
    {
        /// <summary>
        /// Copy constructor
        /// </summary>
        public AssignmentValidationValues(AssignmentValidationValues? other)
        {
            // Used as the copy constructor by the with-expression in Clone, so every property must
            // be copied here or clones lose it.
            ServoVectorAxesLimitWithoutPerformanceLicence = other?.ServoVectorAxesLimitWithoutPerformanceLicence;
            UfAxesLimitWithoutPerformanceLicence = other?.UfAxesLimitWithoutPerformanceLicence;
            EncoderCountLimit = other?.EncoderCountLimit;
            EncoderCount = other?.EncoderCount;
            HighPerformanceAxisLimitPerCu = other?.HighPerformanceAxisLimitPerCu;
            PulseFrequencyLimitFromCpu = other?.PulseFrequencyLimitFromCpu;
            // With a null source the nullable limits stay null, while the hub count and limit
            // become 0.
            DriveCliqHubCount = other?.DriveCliqHubCount ?? 0;
            DriveCliqHubCountLimit = other?.DriveCliqHubCountLimit ?? 0;
        }

        /// <summary>
        /// The with-expression runs the constructor above, so a clone equals its source under
        /// record value equality.
        /// </summary>
        AssignmentValidationValues ICloneable<AssignmentValidationValues>.Clone()
            => this with { };

#nullable enable
        /// <summary>
        /// Default constructor
        /// </summary>
        public AssignmentValidationValues() { }

        /// <summary>
        /// Get/set the encoder count
        /// </summary>
        public int? EncoderCount { get; set; }

        /// <summary>
        /// Get/set encoder limit
        /// </summary>
        public int? EncoderCountLimit { get; set; }

        /// <summary>
        /// Servo/vector axes limit without performance licence
        /// </summary>
        public int? ServoVectorAxesLimitWithoutPerformanceLicence { get; set; }

        /// <summary>
        /// Vector drive count limit value without performance license
        /// </summary>
        public int? UfAxesLimitWithoutPerformanceLicence { get; set; }

        /// <summary>
        /// Get/ set the high performance axis limit per CU
        /// </summary>
        public int? HighPerformanceAxisLimitPerCu { get; set; }

        /// <summary>
        /// Pulse frequency limit given by the CPU
        /// </summary>
        public int? PulseFrequencyLimitFromCpu { get; set; }

        /// <summary>
        /// DriveCliqHub count on selected assignment
        /// </summary>
        public int DriveCliqHubCount { get; set; }

        /// <summary>
        /// MaximumCliqCountLimitValue
        /// </summary>
        public int DriveCliqHubCountLimit { get; set; }
    }
}
