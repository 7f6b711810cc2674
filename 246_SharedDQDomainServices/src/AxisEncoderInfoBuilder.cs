using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices
{
    /// <summary>
    /// Builder for creating an instance of the Shared.DQ.DomainModel.AxisEncoderInfo class.
    /// </summary>
    public sealed class AxisEncoderInfoBuilder
    {
        /// <summary>
        /// Each slot holds the last encoder added of its kind; a later encoder of the same type
        /// replaces the earlier one, and an unset slot stays null in the built result.
        /// </summary>
        private DriveCliqEndpoint _motorEncoder;
        private DriveCliqEndpoint _dms1;
        private DriveCliqEndpoint _dms2;

        /// <summary>
        /// Adds an encoder, so it can be categorized.
        /// </summary>
        /// <param name="encoder">The encoder.</param>
        /// <returns>The builder.</returns>
        public AxisEncoderInfoBuilder AddEncoder(DriveCliqEndpoint encoder)
        {
            ArgumentNullException.ThrowIfNull(encoder);

            // A missing encoder type yields the enum default, which then goes through the same
            // checks as any other value.
            DriveCliqEncoderType encoderType = encoder.AdditionalProps.GetOrDefault<DriveCliqEncoderType>(EndpointProperties.EncoderType);
            if (encoderType == DriveCliqEncoderType.MotorEncoder)
            {
                _motorEncoder = encoder;
                return this;
            }

            // Encoders that are neither a motor encoder nor DMS are ignored silently, so the
            // builder stays usable in a chain.
            if (!encoderType.IsDms())
            {
                return this;
            }

            if (encoderType == DriveCliqEncoderType.DirectMeasuringSystem1)
            {
                _dms1 = encoder;
            }
            else
            {
                _dms2 = encoder;
            }

            return this;
        }

        /// <summary>
        /// Builds an instance of the Shared.DQ.DomainModel.AxisEncoderInfo class.
        /// </summary>
        /// <returns>The <see cref="Shared.DQ.DomainModel.AxisEncoderInfo"/> instance.</returns>
        public AxisEncoderInfo Build()
        {
            return new AxisEncoderInfo()
            {
                MotorEncoder = _motorEncoder,
                Dms1 = _dms1,
                Dms2 = _dms2
            };
        }
    }
}
