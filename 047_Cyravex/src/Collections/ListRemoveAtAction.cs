/*
 * Removes the item at the index carried by location from the patch's list and returns the list.
 */
using System;
using System.Collections.Generic;
using Cyravex.Undo;

namespace Cyravex.Collections
{
	public class ListRemoveAtAction<T> : IPatchAction<IList<T>, object, T>
	{
		public IList<T> Execute(AbstractPatch<IList<T>> patch, object location, T value)
		{
			if (patch == null)
				throw new ArgumentNullException("patch");
			var index = (int)location;
			// An index at or past the end is skipped silently instead of throwing; a negative
			// index is not filtered here.
			if (patch.Value.Count > 0 && patch.Value.Count > index)
			{
				patch.Value.RemoveAt(index);
			}
			return patch.Value;
		}
	}
}
