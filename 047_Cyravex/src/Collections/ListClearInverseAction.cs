/*
 * Patch action that undoes a clear by appending the items captured at construction back onto the
 * patch's list, after any items already there.
 */
using System;
using System.Collections.Generic;
using Cyravex.Undo;

namespace Cyravex.Collections
{
	public class ListClearInverseAction<T> : IPatchAction<IList<T>, object, T>
	{
		private readonly IList<T> _oldValues;

		public ListClearInverseAction(IEnumerable<T> oldValues)
		{
			// Copies the items now, so later changes to the source sequence do not change what
			// gets restored.
			_oldValues = new List<T>();
			foreach (var oldValue in oldValues)
			{
				_oldValues.Add(oldValue);
			}
		}

		public IList<T> Execute(AbstractPatch<IList<T>> patch, object location, T value)
		{
			if (patch == null)
				throw new ArgumentNullException("patch");
			foreach (var val in _oldValues)
			{
				patch.Value.Add(val);
			}
			return patch.Value;
		}
	}
}
