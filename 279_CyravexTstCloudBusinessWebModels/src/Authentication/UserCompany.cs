/*
 * Describes one company the user can act for, as listed in LoginData.UserCompanies, with each
 * property serialized under its camelCase name.
 */
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models.Authentication
{
    [DataContract]
    public class UserCompany
    {
        [DataMember(Name = "companyName")]
        public string CompanyName { get; set; }

        [DataMember(Name = "displayCompanyName")]
        public string DisplayCompanyName { get; set; }
        
        [DataMember(Name = "sapAccountId")]
        public string SapAccountId { get; set; }

        [DataMember(Name = "type")]
        public string Type { get; set; }
    }
}
