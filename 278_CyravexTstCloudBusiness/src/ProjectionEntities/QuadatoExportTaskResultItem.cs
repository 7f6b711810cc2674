/*
 * Data contract returned for an export task without its document content, with camel-case member
 * names. SelectWithoutContent fills it from the stored task.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.ProjectionEntities
{
    [DataContract]
    public class QuadatoExportTaskResultItem
    {
        [DataMember(Name = "id")]
        public Guid Id { get; set; }
        [DataMember(Name = "projectName")]
        public string ProjectName { get; set; }
        [DataMember(Name = "hasAcceptedDisclaimer")]
        public bool HasAcceptedDisclaimer  { get; set; }
        [DataMember(Name = "disclaimerAcceptedDate")]
        public DateTime DisclaimerAcceptedDate { get; set; }
        [DataMember(Name = "startedDate")]
        public DateTime StartedDate { get; set; }
        /// <summary>
        /// Serialized by QuadatoExportState, so reordering that enum changes stored and sent values.
        /// </summary>
        [DataMember(Name = "state")]
        public QuadatoExportState State { get; set; }
        /// <summary>
        /// Like the other dates, this is a non-nullable DateTime, so an unset value serializes as
        /// DateTime.MinValue rather than being omitted.
        /// </summary>
        [DataMember(Name = "expirationDate")]
        public DateTime ExpirationDate { get; set; }
        [DataMember(Name = "webSsoId")]
        public string WebSsoId { get; set; }
        [DataMember(Name = "solutionId")]
        public string SolutionId { get; set; }
    }
}
