using System.Threading;

namespace Siemens.Dalrilin.CPD.Common;

/// <summary>
/// Provides the ability to enter a code scope only by one thread at a time. 
/// The first calling thread will be granted access until this call
/// <see cref="ConcurrentSingleEntryScope.Leave"/> is invoked.
/// </summary>
public class ConcurrentSingleEntryScope
{
	/// <summary>
	/// 0 means free and 1 means taken; only Interlocked.Exchange in TryEnter sets it to 1.
	/// </summary>
	private int m_IsInScope;

	/// <summary>
	/// Tries to enter the scope. Only the firstly calling thread will successfully enters the scope.
	/// The calling thread that is granted to enter the scope will have to call <see cref="Leave"/> 
	/// in order to release the lock.
	/// </summary>
	/// <returns><c>True</c> when the thread successfully enters the scope</returns>
	public bool TryEnter()
	{
		// Tries to set m_IsInScope to 1, returning its old value (0 or 1)
		// If m_IsInScope was 0, then the method has transitioned it from unowned
		// to owned, and the method returns true.
		// If m_IsInScope was 1, then the method just replaced it with the value 1,
		// which won't change anything, and the method returns false.
		if (Interlocked.Exchange(ref m_IsInScope, 1) == 1)
		{
			// Already in scope, nothing to do, return false
			return false;
		}

		// The caller now owns the scope until Leave; nothing tracks which thread owns it, so any
		// caller of Leave releases it.
		return true;
	}

	/// <summary>
	/// Allows another thread to enter the scope when invoked by the <see cref="ConcurrentSingleEntryScope.TryEnter"/> caller.
	/// The successful caller of <see cref="ConcurrentSingleEntryScope.TryEnter"/> has to ensure that this method will be called
	/// by the same caller in order to release the lock.
	/// </summary>
	public void Leave()
	{
		// Indicate that this thread is no longer owner
		m_IsInScope = 0;
	}
}
