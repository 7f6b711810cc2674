namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Core
{
	/// <summary>
	/// Static class with constantans for labels
	/// </summary>
	internal static class IpcTextIdConstants
	{
		/// <summary>
		/// Text ID for mlfb search box
		/// </summary>
		public const string MlfbIncompleteMessage = "IpcConfigurator.IncompleteMlfb.Message";

		/// <summary>
		/// Text id for mlfb search incomplete dialog.
		/// </summary>
		public const string MlfbIncompleteTitle = "IpcConfigurator.IncompleteMlfb.Title";

		/// <summary>
		/// Text id for mlfb search unknown dialog.
		/// </summary>
		public const string UnknownMlfbTitle = "IpcConfigurator.UnknownMlfb.Title";

		/// <summary>
		/// Text id for mlfb search unknown dialog message.
		/// </summary>
		public const string UnknownMlfbMessage = "IpcConfigurator.UnknownMlfb.Message";

		/// <summary>
		/// Text id for ipc mlfb different to selected message.
		/// </summary>
		public const string DifferentIpcType = "IpcConfigurator.DifferentIpcType.Message";

		/// <summary>
		/// Text id for mlfb search box watermark.
		/// </summary>
		public const string MlfbWatermark = "Watermark.Search.Mlfb";

		/// <summary>
		/// Text id for the mlfb search tooltip
		/// </summary>
		public const string SearchToolTip = "IpcConfigurator.Search.ToolTip";

		/// <summary>
		/// Text id for the fix ipc content group
		/// </summary>
		public const string FixIpcContentGroup = "IPC.Option.FixIpcContent";

		/// <summary>
		/// used ith IpcBaseOptionsModel or BasicOptions
		/// </summary>
		public const string BasicEquipmentTextId = "BasicEquipment";

		/// <summary>
		/// Text id for no price groups, text front, Will be Option.
		/// </summary>
		public const string IpcOptionNoPriceGroupFront = "Ipc.Option.NoPriceGroup.Front";

		/// <summary>
		/// Text id for no price groups, text tail. Will be changed to fixed surcharge.
		/// </summary>
		public const string IpcOptionNoPriceGroupTail = "Ipc.Option.NoPriceGroup.Tail";

		/// <summary>
		/// Text id for no price groups, multiply factor, will be 100.
		/// </summary>
		public const string IpcOptionNoPriceGroupFactor = "Ipc.Option.NoPriceGroupFactor";

		/// <summary>
		/// Text ID for export to clipboard text
		/// </summary>
		public const string IpcExportClipboardText = "Ipc.Export.ClipboardText";

		/// <summary>
		/// Text ID for export to clipboard title
		/// </summary>
		public const string IpcExportClipboardTitle = "Ipc.Export.ClipboardTitle";

		/// <summary>
		/// Text ID for error dialog in case of try to restore invalid mlfb
		/// </summary>
		public const string IpcRestoreMlfbErrorText = "Ipc.RestoreMlfb.ErrorText";

		/// <summary>
		/// Text ID for error dialog title in case of try to restore invalid mlfb
		/// </summary>
		public const string IpcRestoreMlfbErrorTitle = "Ipc.RestoreMlfb.ErrorTitle";
	}
}
