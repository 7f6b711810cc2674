/*
 * Immutable data contract pairing the imported web project with the import log text; both are set
 * once in the constructor and serialized under the names "project" and "importLogs".
 */
using System.Runtime.Serialization;
using Cyravex.TstCloud.Business.Web.Models;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.ImportConfigurator.Models
{
    [DataContract]
    public class CreateDevicesResult
    {
        #region Ctor

        public CreateDevicesResult(WebProject project, string importLogs)
        {
            Project = project;
            ImportLogs = importLogs;
        }

        #endregion

        #region Public

        [DataMember(Name = "project")]
        public WebProject Project { get; }

        [DataMember(Name = "importLogs")]
        public string ImportLogs { get; }
        #endregion
    }
}
