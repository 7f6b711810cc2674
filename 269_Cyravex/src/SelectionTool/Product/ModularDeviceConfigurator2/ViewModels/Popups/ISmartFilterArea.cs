/*
 * Disposable popup area whose PopupClosed event reports a close state and an accompanying object.
 */
using System;
using Cyravex.Base.Windows.Prism;
using PopupCloseStates = Cyravex.Windows.Prism.Popup.PopupCloseStates;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups
{
	public interface ISmartFilterArea : IDisposable
	{
		event Action<PopupCloseStates, object> PopupClosed;
	}
}
