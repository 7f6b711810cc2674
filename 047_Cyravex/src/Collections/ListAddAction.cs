/*
 * Patch action that appends the value to the patch's list and returns that same list; location is
 * ignored.
 */
using System;
using System.Collections.Generic;
using Cyravex.Undo;

namespace Cyravex.Collections
{
	public class ListAddAction<T> : IPatchAction<IList<T>, object, T>
	{
		public IList<T> Execute(AbstractPatch<IList<T>> patch, object location, T value)
		{
			if (patch == null)
				throw new ArgumentNullException("patch");
			patch.Value.Add(value);
			return patch.Value;
		}
	}
}
