/*
 * Defines an exception whose three constructors pass an optional message and inner exception
 * straight to the base Exception.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.Exceptions;

public class PortalStartException : Exception
{
	public PortalStartException()
	{
	}

	public PortalStartException(string message)
		: base(message)
	{
	}

	public PortalStartException(string message, Exception inner)
		: base(message, inner)
	{
	}
}
