/*
 * Defines a dedicated exception type for the user selector accessory chooser, with the three
 * standard exception constructors.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser
{
	public class UserSelectorAccessoryChooserException : Exception
	{
		public UserSelectorAccessoryChooserException()
		{
		}

		public UserSelectorAccessoryChooserException(string message) : base(message)
		{
		}

		public UserSelectorAccessoryChooserException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
