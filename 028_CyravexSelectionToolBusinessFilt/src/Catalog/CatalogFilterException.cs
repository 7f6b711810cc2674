/*
 * Declares an exception for catalog filter failures, with the usual constructors passing their
 * arguments to Exception.
 */
using System;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

public class CatalogFilterException : Exception
{
	public CatalogFilterException() {}
	public CatalogFilterException(string message)
		: base(message) { }

	/// <summary>
	/// Keeps the causing exception as InnerException when wrapping it.
	/// </summary>
	public CatalogFilterException(string message, Exception inner)
		: base(message, inner) { }
}
