using System.Collections.Generic;

namespace Cyravex.TstCloud.Business.DriveTrain
{
    /// <summary>
    /// This class contains the information about a DriveTrain construction
    /// This will be passed to with an POST request of the service
    /// </summary>
    public class DriveTrainCreationRequest
    {
        /// <summary>
        /// MotorMlfb must start with a known motor prefix for a template lookup; EC rows are lists
        /// of additional codes for motor and gearbox.
        /// </summary>
        public string MotorMlfb { get; set; }
        public List<string> MotorEcRows { get; set; }
        public string GearboxMlfb { get; set; }
        public List<string> GearboxEcRows { get; set; }
        public string AtexCode { get; set; }
    }
}
