/*
 * Patch action that removes the first item equal to the value from the patch's list; if none
 * matches, the list is returned unchanged.
 */
using System;
using System.Collections.Generic;
using Cyravex.Undo;

namespace Cyravex.Collections
{
	public class ListRemoveAction<T> : IPatchAction<IList<T>, object, T>
	{
		public IList<T> Execute(AbstractPatch<IList<T>> patch, object location, T value)
		{
			if (patch == null)
				throw new ArgumentNullException("patch");
			patch.Value.Remove(value);
			return patch.Value;
		}
	}
}
