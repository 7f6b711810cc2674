/*
 * Patch action that empties the patch's list in place and returns it; location and value are both
 * ignored.
 */
using System;
using System.Collections.Generic;
using Cyravex.Undo;

namespace Cyravex.Collections
{
	public class ListClearAction<T> : IPatchAction<IList<T>, object, T>
	{
		public IList<T> Execute(AbstractPatch<IList<T>> patch, object location, T value)
		{
			if (patch == null)
				throw new ArgumentNullException("patch");
			patch.Value.Clear();
			return patch.Value;
		}
	}
}
