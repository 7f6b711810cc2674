using Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.Sts.AppContainer.API.Model
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global")]
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    public class AdditionalFunctionsState : IAdditionalFunctions
    {
        /// <summary>
        /// OnPeriod and the starts per hour are doubles here, while the AdditionalFunctions input
        /// object keeps them as text.
        /// </summary>
        public double OnPeriod { get; set; }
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
        /// SafetyLevel sits beside SafetyFunctionality, and StoppingMode and StoppingTime sit
        /// beside AlternativeStoppingFunction. Nothing in this class ties them together, so a value
        /// can be set while its flag is false.
        /// </summary>
        public string SafetyLevel { get; set; }
        public bool AlternativeStoppingFunction { get; set; }
        public string StoppingMode { get; set; }
        public double StoppingTime { get; set; }
        public string CommunicationModule { get; set; }
        public bool WebServer { get; set; }
        public bool OpcUaServer { get; set; }
        public bool ExternalDisplay { get; set; }
        public bool IntegratedDisplay { get; set; }
        public string HmiType { get; set; }
        public string DisplayConnectionCable { get; set; }
        public bool Ip65DoorMountingKit { get; set; }
        public bool AtexCertification { get; set; }
        public bool AtexCertificationWithMotorOverloadProtection { get; set; }
        public bool AtexCertificationWithThermistorMotorProtection { get; set; }
        public bool AtexCertificationWithCompleteMotorProtection { get; set; }
    }
}
