/*
 * Summarises which kinds of devices and axes sit on one DriveCliqLine. Create copies IsEmpty, then
 * hands every endpoint after the first to four setters. Each setter returns at once unless the
 * device belongs to its category. Flags are combined with OR, so once any endpoint sets a flag it
 * stays true for the whole line, and the order of endpoints does not matter.
 */
using System.Linq;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.DQ.DomainModel;


namespace Shared.DQ.DomainServices
{
    /// <summary>
    /// Creates DriveCliqLineFlags for a DriveCliqLine.
    /// </summary>
    public sealed class DriveCliqLineFlagCreator
    {
        private readonly DriveCliqLine _line;

        public DriveCliqLineFlagCreator(DriveCliqLine line)
        {
            _line = line;
        }

        /// <summary>
        /// Creates the flags for the assigned DriveCliqLine.
        /// </summary>
        /// <returns></returns>
        public DriveCliqLineFlags Create()
        {
            // Starts with every flag false except IsEmpty, which is copied straight from the line.
            var flags = new DriveCliqLineFlags
                        {
                            IsEmpty = _line.IsEmpty
                        };
            // Exclude Control Unit (First endpoint in line)
            foreach (DriveCliqEndpoint endpoint in _line.Endpoints.Skip(1))
            {
                SetControlUnitFlags(endpoint, flags);
                SetLineModuleFlags(endpoint, flags);
                SetAxisFlags(endpoint, flags);
                SetTerminalModuleFlags(endpoint, flags);
            }

            return flags;
        }

        private static void SetControlUnitFlags(DriveCliqEndpoint endpoint, DriveCliqLineFlags flags)
        {
            if (!endpoint.EndpointDevice.IsControlUnit())
            {
                return;
            }

            // Only control units after the first endpoint reach this point, so this marks an NX
            // further down the line.
            flags.HasNxModule |= endpoint.EndpointDevice == EndpointDevice.NX;
        }

        private static void SetLineModuleFlags(DriveCliqEndpoint endpoint, DriveCliqLineFlags flags)
        {
            bool isCompatible = true;

            if (!endpoint.EndpointDevice.IsLineModule())
            {
                return;
            }

            // Every line module reaching this point sets HasLineModule.
            flags.HasLineModule |= isCompatible;
            flags.HasBooksizeLineModule |= endpoint.TypeOfConstruction.IsBooksize();
        }

        private static void SetAxisFlags(DriveCliqEndpoint endpoint, DriveCliqLineFlags flags)
        {
            // Motor modules and frequency converters with CUA are the endpoints whose axes are
            // read.
            if (!(endpoint.EndpointDevice.IsMotorModule() || endpoint.EndpointDevice.IsFrequencyConverterWithCua()))
            {
                return;
            }

            AxesForDriveCliq axesForEndpoint = endpoint.GetAxes();
            // One endpoint can set several axis flags at once; for example, one high-performance
            // servo axis plus one other servo axis sets both servo flags.
            flags.HasServoHighAxis |= axesForEndpoint.Any(a => a.ControlMode == ControlMode.Servo &&
                                                               a.PerformanceLevel == PerformanceLevel.High);
            flags.HasServoNotHighAxis |= axesForEndpoint.Any(a => a.ControlMode == ControlMode.Servo &&
                                                                  a.PerformanceLevel != PerformanceLevel.High);
            // Vector and Vector_FW64 both count as vector control.
            flags.HasVectorAxis |= axesForEndpoint.Any(a => a.ControlMode == ControlMode.Vector ||
                                                            a.ControlMode == ControlMode.Vector_FW64);
            flags.HasUfAxis |= axesForEndpoint.Any(a => a.ControlMode == ControlMode.V_f);
        }

        private static void SetTerminalModuleFlags(DriveCliqEndpoint endpoint, DriveCliqLineFlags flags)
        {
            if (!endpoint.EndpointDevice.IsTerminalModule())
            {
                return;
            }

            TerminalModuleCategory category = endpoint.EndpointDevice.GetTerminalModuleCategory();
            // Categories other than these three set no flag.
            flags.HasStandardTerminalModule |= category == TerminalModuleCategory.Standard;
            flags.HasHighPerformanceTerminalModule |= category == TerminalModuleCategory.HighPerformance;
            flags.HasSafetyTerminalModule |= category == TerminalModuleCategory.Safety;
        }
    }
}
