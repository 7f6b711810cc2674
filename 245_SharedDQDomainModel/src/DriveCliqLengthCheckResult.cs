using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.DQ.DomainModel
{
    /// <summary>
    /// Class which holds the result of length check and values causing the error.
    /// </summary>
    public class DriveCliqLengthCheckResult
    {
        /// <summary>
        /// Gets the effective length which is the difference between recommended length and the maximum support length.
        /// </summary>
        /// <value>The effective length.</value>
        public SZDouble EffectiveLength { get; }

        /// <summary>
        /// Gets the length value for cabinet wall crossing.
        /// </summary>
        /// <value>The length value for cabinet wall crossing.</value>
        public SZDouble? CabinetWallCrossingLength { get; }

        /// <summary>
        /// Gets the first extension length.
        /// </summary>
        /// <value>The first extension length.</value>
        public SZDouble? FirstExtensionLength { get; }

        /// <summary>
        /// Gets the second extension length.
        /// </summary>
        /// <value>The second extension length.</value>
        public SZDouble? SecondExtensionLength { get; }

        /// <summary>
        /// Gets the cable length.
        /// </summary>
        /// <value>The cable length.</value>
        public SZDouble CableLength { get; }


        /// <summary>
        /// Gets the validation result.
        /// </summary>
        /// <value>The validation result.</value>
        public ValidationResult ValidationResult { get; }

        /// <summary>Initializes a new instance of the <see cref="DriveCliqLengthCheckResult"/> class.</summary>
        /// <param name="effectiveLength">Effective length.</param>
        /// <param name="cabinetWallCrossingLength">Length for cabinet walls crossing.</param>
        /// <param name="firstExtensionLength">The first extension length.</param>
        /// <param name="secondExtensionLength">The second extension length.</param>
        /// <param name="cableLength">Cable Length.</param>
        /// <param name="validationResult">Validation result.</param>
        public DriveCliqLengthCheckResult(SZDouble effectiveLength, SZDouble? cabinetWallCrossingLength, SZDouble? firstExtensionLength, SZDouble? secondExtensionLength, SZDouble cableLength, ValidationResult validationResult)
        {
            // All values are stored as passed, with no checks. The optional lengths stay null when
            // that part of the cable is not used.
            this.EffectiveLength = effectiveLength;
            this.ValidationResult = validationResult;
            this.CabinetWallCrossingLength = cabinetWallCrossingLength;
            this.FirstExtensionLength = firstExtensionLength;
            this.SecondExtensionLength = secondExtensionLength;
            this.CableLength = cableLength;
        }
    }
}
