/*
 * Routes context-menu commands from menus to subscribed handlers through two static events: one
 * executes an action and one asks whether it may run. RaiseCanExecuteContextAction polls the
 * subscribers one at a time. Reset drops both subscriptions.
 */
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects;
using System;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core
{
	public static class ContextMenuHelper
	{
		#region Events

		public static event Action<ContextMenuAction, ActionSource, object> ExecuteContextAction;

		public static event Func<ContextMenuAction, ActionSource, object, bool?> CanExecuteContextAction;

		#endregion Events

		public static void Reset()
		{
			ExecuteContextAction = null;
			CanExecuteContextAction = null;
		}

		public static void RaiseExecuteContextAction(ContextMenuAction menuAction, ActionSource source, object additionalInfos = null) => ExecuteContextAction?.Invoke(menuAction, source, additionalInfos);

		/// <summary>
		/// Each subscriber is asked in invocation order, and the first non-null answer wins. It
		/// returns false when there are no subscribers or when every one returns null.
		/// DynamicInvoke goes through reflection, so a handler's exception arrives wrapped in a
		/// TargetInvocationException.
		/// </summary>
		public static bool RaiseCanExecuteContextAction(ContextMenuAction menuAction, ActionSource source, object additionalInfos = null)
		{
			if (CanExecuteContextAction == null)
			{
				return false;
			}

			foreach (var value in CanExecuteContextAction.GetInvocationList())
			{
				var result = value.DynamicInvoke(menuAction, source, additionalInfos);
				if (result != null)
				{
					return (bool)result;
				}
			}
			return false;
		}
	}
}
