/*
 * Carries the signed-in user's names, the selected SapAccountId, whether basic login was used and
 * the user's companies, serialized as a data contract with camelCase names.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models.Authentication
{
    [DataContract]
    public class LoginData
    {
        [DataMember(Name = "userName")]
        public string UserName { get; set; }

        [DataMember(Name = "displayUserName")]
        public string DisplayUserName { get; set; }

        [DataMember(Name = "userFullName")]
        public string UserFullName { get; set; }

        [DataMember(Name = "selectedSapAccountId")]
        public string SelectedSapAccountId { get; set; }

        [DataMember(Name = "isBasicLogin")]
        public bool IsBasicLogin { get; set; }

        /// <summary>
        /// An instance created with new starts with an empty list rather than null.
        /// </summary>
        [DataMember(Name = "userCompanies")]
        public List<UserCompany> UserCompanies { get; set; } = new();

    }
}
