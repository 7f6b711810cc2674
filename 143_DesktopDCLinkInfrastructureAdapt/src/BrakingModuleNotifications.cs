using Shared.Common.Infrastructure.Commons.ChangeListener;


namespace Desktop.DCLink.Infrastructure.Adapter
{
	/// <summary>
	/// Codes here start at 81000, apart from the 80000 range used by the DC link notifications; the
	/// numbers must stay unique across both.
	/// </summary>
	public sealed class BrakingModuleNotifications
	{
		/// <summary>
		/// Notification about a change of a braking module.
		/// </summary>
		public const int BrakingModuleChanged = 81000;
	}
}
