/*
 * Extension queries on a DriveCliq line: counting its axes, checking sampling-time compatibility,
 * finding free ports and reading its reservation and flag state. The port checks build a
 * DriveCliqPortStateHelper from the line's endpoints and connections on each call, and IsFreePort
 * goes through GetFreePorts. For a null line each method returns 0, false, an empty list or null.
 */
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.DQ.DomainModel;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.DQ.DomainServices.Extensions
{
    public static class DriveCliqLineExtensions
    {
        #region Public Methods
        public static int GetAxisCount(this DriveCliqLine line, params SafetyCategory[] relevantSafetyCategories)
        {
            if (line is null || relevantSafetyCategories is null)
            {
                return 0;
            }
            // Counts individual axes, not endpoints, of motor modules and frequency converters
            // whose safety category is among those given. Calling with no categories yields 0.
            return line.Endpoints.Where(e => e.EndpointDevice.IsMotorModuleOrFrequencyConverter()).SelectMany(e => e.GetAxes()).Count(axis => relevantSafetyCategories.Contains(axis.SafetyCategory));
        }

        public static bool IsCompatibleWithSamplingTime(this DriveCliqLine line, double? samplingTime)
        {
            if (line is null)
            {
                return false;
            }

            // A missing or zero sampling time places no constraint, and returning here also keeps
            // the modulo below from dividing by zero.
            if (!samplingTime.HasValue || Double.IsEqual(samplingTime, 0))
            {
                return true;
            }
            // Every distinct known sampling time must be a whole multiple or divisor of the
            // requested one. For 62.5 with line times 125 and 250, both remainders are 0, so the
            // result is true. For 100 with 125, 125 % 100 is 25 and 100 % 125 is 100, so the
            // result is false.
            return line.Endpoints.Select(e => e.GetSamplingTime()).OfType<double>().Distinct().All(st => Double.IsEqual(st % samplingTime, 0) || Double.IsEqual(samplingTime % st, 0));
        }

        public static int GetAxisCountForCuaLine(this DriveCliqLine line)
        {
            if (line is null)
            {
                return 0;
            }
            // Unlike GetAxisCount, this counts one per motor module or frequency converter
            // endpoint, plus one per unspecified single-axis participant.
            return line.Endpoints.Count(x => x.EndpointDevice.IsMotorModuleOrFrequencyConverter()) + line.Endpoints.Count(x => x.EndpointDevice == EndpointDevice.UnspecifiedSingleAxisParticipant);
        }

        public static IList<Port> GetFreePorts(this DriveCliqLine line, DriveCliqEndpoint endpoint)
        {
            if (line is null)
            {
                return new List<Port>();
            }
            var portStateHelper = new DriveCliqPortStateHelper(line.Endpoints, line.Connections);
            // The main control unit offers only the line's main port, and any other endpoint
            // offers all its ports. A port counts as free only if it is not used, reserved or
            // predefined.
            var allPorts = line.MainControlUnit.Equals(endpoint) ? new[] { line.MainPort } : endpoint.Ports;
            return allPorts
                .Where(x => !portStateHelper.IsUsedPort(endpoint.Id, x.Port)
                    && !portStateHelper.IsReservedPort(endpoint.Id, x.Port)
                    && !portStateHelper.IsPredefinedPort(endpoint.Id, x.Port))
                .Select(x => x.Port)
                .ToArray();
        }

        public static bool IsFreePort(this DriveCliqLine line, DriveCliqEndpoint endpoint, Port port)
        {
            if (line is null || endpoint == null || port == Port.None)
            {
                return false;
            }

            return GetFreePorts(line, endpoint).Contains(port);
        }

        public static bool IsReserved(this DriveCliqLine line)
        {
            if (line is null)
            {
                return false;
            }
            var portStateHelper = new DriveCliqPortStateHelper(line.Endpoints, line.Connections);
            return portStateHelper.IsReservedPort(line.MainControlUnit.Id, line.MainPort.Port);
        }

        public static bool IsPredefined(this DriveCliqLine line)
        {
            if (line is null)
            {
                return false;
            }
            var portStateHelper = new DriveCliqPortStateHelper(line.Endpoints, line.Connections);
            return portStateHelper.IsPredefinedPort(line.MainControlUnit.Id, line.MainPort.Port);
        }

        public static DriveCliqLineFlags GetFlags(this DriveCliqLine line)
        {
            if (line is null)
            {
                return null;
            }
            var creator = new DriveCliqLineFlagCreator(line);
            return creator.Create();
        }

        public static bool CheckFlags(this DriveCliqLine line, Func<DriveCliqLineFlags, bool> checker)
        {
            if (line is null)
            {
                return false;
            }
            var flags = line.GetFlags();
            return checker?.Invoke(flags) ?? false;
        }
        #endregion
    }
}
