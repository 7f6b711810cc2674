/*
 * Data contract for a downloaded drive train, carrying the motor and gearbox article numbers
 * together with the XML content as a string.
 */
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.DriveTrain
{
    [DataContract]
    public class DriveTrainDownloadResponse
    {
        [DataMember(Name = "MotorMlfb")]
        public string MotorMlfb { get; set; }

        [DataMember(Name = "GearboxMlfb")]
        public string GearboxMlfb { get; set; }

        [DataMember(Name = "XmlContent")]
        public string XmlContent { get; set; }
    }
}
