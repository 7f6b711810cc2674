/*
 * Wraps another enumerator and records in Status whether the latest MoveNext found an item, so
 * callers can check whether the sequence ran out without advancing again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cyravex.Annotations;

namespace Cyravex.Collections.Specialized
{
	internal class EnumeratorWithMemory<T> : IEnumerator<T>
	{
		private readonly IEnumerator<T> _enumerator;

		public bool Status { get; private set; }

		public EnumeratorWithMemory([NotNull]IEnumerator<T> enumerator)
		{
			if (enumerator == null)
				throw new ArgumentNullException("enumerator");
			_enumerator = enumerator;
		}

		public bool MoveNext()
		{
			// Status starts false and Reset leaves it as it was, so it reflects only the most
			// recent MoveNext.
			Status = _enumerator.MoveNext();
			return Status;
		}

		public void Reset()
		{
			_enumerator.Reset();
		}

		public T Current { get { return _enumerator.Current; } }

		object IEnumerator.Current { get { return Current; } }

		public void Dispose()
		{
			_enumerator.Dispose();
		}
	}
}
