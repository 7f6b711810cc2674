using static Cyravex.TstCloud.Business.Web.Models.Enums;
using System.Runtime.Serialization;
using Cyravex.TstCloud.Business.Web.Models;

namespace Cyravex.SelectionTool.Platform.CloudNotification.Models
{
	/// <inheritdoc />
	[DataContract]
	public class CloudProjectPush : Push
	{
		#region Properties

		/// <summary>
		/// Gets or sets the project action.
		/// </summary>
		[DataMember(Name = "actionType")]
		public CloudProjectActionType ActionType { get; set; }

		/// <summary>
		/// Gets or sets the business object.
		/// </summary>
		[DataMember(Name = "businessObject")]
		public WebBusinessObject BusinessObject { get; set; }

		/// <summary>
		/// Gets or sets the username.
		/// </summary>
		[DataMember(Name = "username")]
		public string Username { get; set; }
		#endregion
	}
}
