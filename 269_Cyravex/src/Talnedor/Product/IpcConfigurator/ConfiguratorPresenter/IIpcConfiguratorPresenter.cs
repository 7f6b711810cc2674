namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter
{
	using System;
	using System.Data;
	using Cyravex.Base.SelectionTool.Printing;
	using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Core;
	using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Printing.ValueObjects;
	using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ValueObjects;

	/// <summary>
	/// Defines the contract for the IPC configurator presenter.
	/// </summary>
	/// <seealso cref="System.IDisposable" />
	internal interface IIpcConfiguratorPresenter : IDisposable
	{
		/// <summary>
		/// Occurs when [mlfb changed].
		/// </summary>
		event Action<string, string> MlfbChanged;

		/// <summary>
		/// Occurs when open order list is triggered.
		/// </summary>
		event Action OpenOrderList;

		/// <summary>
		/// Occurs when order key changed.mlfb, orderKey.
		/// </summary>
		event Action<string, string> CreateIpcActionFire;

		/// <summary>
		/// Occurs when open support help is triggered.
		/// </summary>
		event Action OpenSupportHelp;

		/// <summary>
		/// Occurs when export is triggered.
		/// </summary>
		event Action<PrintFormats> Export;

		/// <summary>
		/// Gets the current MLFB.
		/// </summary>
		string CurrentMlfb { get; }

		/// <summary>
		/// Gets the id of the device.
		/// </summary>
		string DeviceId { get; }

		/// <summary>
		/// Gets the ipc configurator meta information holder.
		/// </summary>
		IpcConfiguratorMetaInfos IpcMetaInfos { get; }

		/// <summary>
		/// Gets the ipc configurator print meta information holder.
		/// </summary>
		IpcConfiguratorPrintMetaInfo IpcConfiguratorPrintMetaInfo { get; }

		/// <summary>
		/// Gets the export datas.
		/// </summary>
		/// <returns>A data table, that represents the export data as a table.</returns>
		DataTable GetExportDatas();

		/// <summary>
		/// Gets the printing object.
		/// </summary>
		/// <returns>The object that can be printed.</returns>
		IpcPrintObject GetPrintingObject();

		/// <summary>
		/// Refreshes this instance.
		/// </summary>
		void Refresh();

		/// <summary>
		/// Resets this instance.
		/// </summary>
		void Reset();

		/// <summary>
		/// Sets the current mlfb.
		/// </summary>
		/// <param name="mlfb">The MLFB.</param>
		void SetCurrentMlfb(string mlfb);
	}
}
