/*
 * Exception type for the rules viewer, offering the three standard Exception constructors.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer;

public class RulesPresenterException : Exception
{
	public RulesPresenterException()
	{
	}

	public RulesPresenterException(string message)
		: base(message)
	{
	}

	/// <summary>
	/// Keeps the causing exception as InnerException.
	/// </summary>
	public RulesPresenterException(string message, Exception inner)
		: base(message, inner)
	{
	}
}
