/*
 * Exception subclass with no members of its own: its three constructors pass nothing, a message,
 * or a message and an inner exception straight to the base Exception.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties
{
	public class ProjectDevicePropertiesPresenterException : Exception
	{
		public ProjectDevicePropertiesPresenterException()
		{
		}
		public ProjectDevicePropertiesPresenterException(string message) : base(message)
		{
		}
		public ProjectDevicePropertiesPresenterException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
