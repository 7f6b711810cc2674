/*
 * Pairs an Mlfb value with its localized display name for the web client; the only constructor
 * takes both, and both stay settable afterwards.
 */
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models.DeviceConfig
{
    [DataContract]
    public class WebInformationOption
    {
        public WebInformationOption(string mlfb, string localizedName)
        {
            Mlfb = mlfb;
            LocalizedName = localizedName;
        }

        [DataMember(Name = "localizedName")]
        public string LocalizedName { get; set; }

        [DataMember(Name = "mlfb")]
        public string Mlfb { get; set; }
    }
}
