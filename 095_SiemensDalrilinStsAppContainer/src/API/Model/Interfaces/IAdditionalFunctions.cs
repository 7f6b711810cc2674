/*
 * Mutable contract for additional-function options. Duty figures are doubles, feature switches are
 * bools, and choices such as safety level, stopping mode, communication module, HMI type and
 * display cable are strings. Most members share names with input elements of
 * IAdditionalFunctionsSimulation, which present the same settings as UI elements rather than plain
 * values. Nothing here checks that the values are consistent with each other.
 */
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.AdditionalFunctionsConfiguration;

namespace Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces
{
    public interface IAdditionalFunctions
    {
        public double OnPeriod { get; set; }

        /// <summary>
        /// On IAdditionalFunctionsSimulation the matching element is named NumberOfStarts.
        /// </summary>
        public double NumberOfStartsPerHour { get; set; }

        public bool SideBySideMounting { get; set; }

        public bool HorizontalMounting { get; set; }

        public bool TorqueControl { get; set; }

        public bool BreakawayTorque { get; set; }

        public bool SoftTorque { get; set; }

        public bool MotorOverloadProtection { get; set; }

        public bool ThermistorMotorProtection { get; set; }

        public bool DeviceOverloadProtection { get; set; }

        public bool MotorHeating { get; set; }

        public bool SlowSpeedMode { get; set; }

        public bool Autoparameterization { get; set; }

        public bool PumpCleaning { get; set; }

        public bool AnalogOutput { get; set; }

        public bool ConditionMonitoring { get; set; }

        public bool FullSpeedReverseMode { get; set; }

        public bool ExternalBypassOperation { get; set; }

        public bool SafetyFunctionality { get; set; }

        /// <summary>
        /// The level is text, separate from the bool SafetyFunctionality switch.
        /// </summary>
        public string SafetyLevel { get; set; }

        public bool AlternativeStoppingFunction { get; set; }

        public string StoppingMode { get; set; }

        /// <summary>
        /// Only meaningful alongside StoppingMode, but the type does not tie the two together.
        /// </summary>
        public double StoppingTime { get; set; }

        public string CommunicationModule { get; set; }

        public bool WebServer { get; set; }

        public bool OpcUaServer { get; set; }

        public bool ExternalDisplay { get; set; }

        public bool IntegratedDisplay { get; set; }

        public string HmiType { get; set; }

        public string DisplayConnectionCable { get; set; }

        public bool Ip65DoorMountingKit { get; set; }

        /// <summary>
        /// The four ATEX flags are independent bools, so the interface lets any combination be set.
        /// </summary>
        public bool AtexCertification { get; set; }

        public bool AtexCertificationWithMotorOverloadProtection { get; set; }

        public bool AtexCertificationWithThermistorMotorProtection { get; set; }

        public bool AtexCertificationWithCompleteMotorProtection { get; set; }
    }
}
