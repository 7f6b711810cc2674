namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core
{
	/// <summary>
	/// Class for constants.
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// PartUrl for the error hook, relative to the application root.
		/// </summary>
		public const string ErrorHookPartUrl = @"/tiaselectiontool/errorhook/";

		/// <summary>
		/// PartUrl for the hook, relative to the application root.
		/// </summary>
		public const string HookPartUrl = @"/tiaselectiontool/hook/";

		/// <summary>
		/// PartUrl for the send abort flag to mall.
		/// </summary>
		public const string AbortUrl = @"logout.logout?returnurl&appAbort";

		/// <summary>
		/// Property value which means config complete.
		/// </summary>
		public const string ConfigComplete = "DTC.ConfigComplete";

		/// <summary>
		/// Property value which means config incomplete.
		/// </summary>
		public const string ConfigIncomplete = "DTC.ConfigIncomplete";
	}
}
