using System;
using System.Runtime.Serialization;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;

namespace Cyravex.SelectionTool.Platform.CloudNotification.Models
{
	/// <inheritdoc />
	[DataContract]
	public class QuadatoExportUpdatePush : Push
	{
		#region Properties

		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		[DataMember(Name = "id")]
		public Guid Id { get; set; }

		/// <summary>
		/// Gets or sets the name of the project.
		/// </summary>
		/// <value>The name of the project.</value>
		[DataMember(Name = "projectName")]
		public string ProjectName { get; set; }

		/// <summary>
		/// Gets or sets the state of the quadato export.
		/// </summary>
		/// <value>The state.</value>
		[DataMember(Name = "state")]
		public QuadatoExportState State { get; set; }

		/// <summary>
		/// Gets or sets the u identifier.
		/// </summary>
		/// <value>The u identifier.</value>
		[DataMember(Name = "uId")]
		public string UId { get; set; }
		#endregion
	}
}
