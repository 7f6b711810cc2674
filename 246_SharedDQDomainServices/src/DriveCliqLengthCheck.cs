/*
 * Decides whether a cable chain of a basic cable and up to two extensions stays within a limit of
 * 100, judged by a weighted total. Trailable segments count at 4/3 of their length, and each
 * recognised connector adds 5. A raw sum of the three cable lengths is reported alongside the
 * weighted total. The constructor only stores the values. CheckLength does all the work and packs
 * both sums, the per-connector lengths and the verdict into a DriveCliqLengthCheckResult.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Siemens.Sizer.Significance;


namespace Shared.DQ.DomainServices
{
    public class DriveCliqLengthCheck
    {
        /// <summary>
        /// Multiplier for trailable segments; for example, a trailable basic cable of 30 counts as
        /// 40 in the total.
        /// </summary>
        private const double TrailableCableLengthFactor = 4.0 / 3.0;

        private readonly double _basicCableLength;
        private readonly bool _isBasicTrailable;
        private readonly double _firstExtensionLength;
        private readonly bool _isFirstExtensionTrailable;
        private readonly double _secondExtensionLength;
        private readonly bool _isSecondExtensionTrailable;
        /// <summary>
        /// CheckLength dereferences this, so it must be non-null by the time CheckLength is called.
        /// </summary>
        private readonly CableConnectorsConfiguration _connectorsConfiguration;


        public DriveCliqLengthCheck(double basicCableLength,
                                    bool isBasicTrailable,
                                    double firstExtensionLength,
                                    bool isFirstExtensionTrailable,
                                    double secondExtensionLength,
                                    bool isSecondExtensionTrailable,
                                    CableConnectorsConfiguration connectorsConfiguration)
        {
            _basicCableLength = basicCableLength;
            _isBasicTrailable = isBasicTrailable;
            _firstExtensionLength = firstExtensionLength;
            _isFirstExtensionTrailable = isFirstExtensionTrailable;
            _secondExtensionLength = secondExtensionLength;
            _isSecondExtensionTrailable = isSecondExtensionTrailable;
            _connectorsConfiguration = connectorsConfiguration;
        }

        public DriveCliqLengthCheckResult CheckLength()
        {
            double totalLength = 0;
            double entireLength = 0;
            // Each connector length is null when no recognised connector is present; it then adds
            // 0 to the total and stays null in the result.
            double? connectorLength1 = GetConnectorLengthAccessory(_connectorsConfiguration.CabinetWallCrossingConnector);
            double? connectorLength2 = GetConnectorLengthExtension(_connectorsConfiguration.FirstExtensionConnector);
            double? connectorLength3 = GetConnectorLengthExtension(_connectorsConfiguration.SecondExtensionConnector);
            // Worked example: a trailable basic cable of 30 gives 40, a coupler adds 5, a DC
            // first-extension connector adds 5 and a non-trailable first extension of 45 adds 45,
            // so with no second extension the total is 95.
            totalLength = totalLength
                          + (_isBasicTrailable ? TrailableCableLengthFactor * _basicCableLength : _basicCableLength)
                          + (connectorLength1 ?? 0)
                          + (connectorLength2 ?? 0)
                          + (_isFirstExtensionTrailable ? TrailableCableLengthFactor * _firstExtensionLength : _firstExtensionLength)
                          + (connectorLength3 ?? 0)
                          + (_isSecondExtensionTrailable ? TrailableCableLengthFactor * _secondExtensionLength : _secondExtensionLength);
            // Raw cable length, without connectors or the trailable factor.
            entireLength = _basicCableLength + _firstExtensionLength + _secondExtensionLength;
            // The limit is inclusive, so a total of exactly 100 is Ok.
            var isValidLength = totalLength <= 100 ? ValidationResult.Ok : ValidationResult.Error;
            return new DriveCliqLengthCheckResult(
                new SZDouble(totalLength), (SZDouble?)connectorLength1, (SZDouble?)connectorLength2, (SZDouble?)connectorLength3, new SZDouble(entireLength), isValidLength);
        }

        private double? GetConnectorLengthAccessory(Shared.DQ.DomainModel.Enums.DriveCliqAccessoryType? accessory)
        {
            // A null accessory matches neither value and yields null.
            if (accessory == DriveCliqAccessoryType.CabinetBushing || accessory == DriveCliqAccessoryType.Coupler)
            {
                return 5;
            }
            return null;
        }

        private double? GetConnectorLengthExtension(Shared.DQ.DomainModel.Enums.DriveCliqExtensionConnectorType? accessory)
        {
            if (accessory is DriveCliqExtensionConnectorType.DC)
            {
                return 5;
            }
            return null;
        }
    }
}
