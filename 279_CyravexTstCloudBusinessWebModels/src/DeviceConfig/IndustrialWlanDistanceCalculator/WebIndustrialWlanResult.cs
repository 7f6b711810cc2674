/*
 * Holds one row of an industrial WLAN distance result for the web client. Each of the two
 * participants has data, additional data and an integer status, and the row adds an index column
 * with its own additional data and a flag telling the client to hide it.
 */
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models.DeviceConfig.IndustrialWlanDistanceCalculator
{
    [DataContract]
    public class WebIndustrialWlanResult
    {
        [DataMember(Name = "participantOneData")]
        public string ParticipantOneData { get; set; }

        [DataMember(Name = "participantOneAdditionalData")]
        public string ParticipantOneAdditionalData { get; set; }

        /// <summary>
        /// A raw int whose meaning is not defined in this class; ParticipantTwoStatus works the
        /// same way.
        /// </summary>
        [DataMember(Name = "participantOneStatus")]
        public int ParticipantOneStatus { get; set; }

        [DataMember(Name = "participantTwoData")]
        public string ParticipantTwoData { get; set; }

        [DataMember(Name = "participantTwoAdditionalData")]
        public string ParticipantTwoAdditionalData { get; set; }

        [DataMember(Name = "participantTwoStatus")]
        public int ParticipantTwoStatus { get; set; }
        
        [DataMember(Name = "indexColumn")]
        public string IndexColumn { get; set; }

        [DataMember(Name = "indexColumnAdditionalData")]
        public string IndexColumnAdditionalData { get; set; }

        [DataMember(Name = "hideRow")]
        public bool HideRow { get; set; }
    }
}
