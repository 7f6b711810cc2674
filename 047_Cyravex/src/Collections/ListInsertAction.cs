/*
 * Inserts the value into the patch's list at the index carried by location and returns the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cyravex.Undo;

namespace Cyravex.Collections
{
	public class ListInsertAction<T> : IPatchAction<IList<T>, object, T>
	{
		public IList<T> Execute(AbstractPatch<IList<T>> patch, object location, T value)
		{
			if (patch == null)
				throw new ArgumentNullException("patch");
			// Location must hold a boxed int, or this cast throws.
			var index = (int)location;
			patch.Value.Insert(index, value);
			return patch.Value;
		}
	}
}
