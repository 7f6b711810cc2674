/*
 * Lets the application collect termination votes from observers and request a close, on top of
 * AsynchronousPublisher<bool>. Observers are accepted only if they are also
 * IAsynchronousSubscriber<bool>, so the base publisher can store and call them. Cancellation
 * predicates are chained onto the base CancelationPredicate. Close stores its parameters before
 * raising CloseRequested, so handlers can read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.DesignPatterns;
using Cyravex.Windows.Threading;

namespace Cyravex.Windows.ApplicationTermination;

public class ApplicationTerminationService : AsynchronousPublisher<bool>, IApplicationTerminationService
{
	public IApplicationTerminationObserver CreateObserver()
	{
		return new ApplicationTerminationObserver();
	}
	
	public IEnumerable<IApplicationTerminationObserver> Observers
	{
		get
		{
			// The as cast keeps every subscriber in the sequence, so a subscriber that is not an
			// IApplicationTerminationObserver appears as null instead of being skipped.
			return Subscribers.Select( subscriber => subscriber as IApplicationTerminationObserver );
		}
	}

	/// <summary>
	/// Add closing predicate to IApplicationTerminationService to check if operations are running and block closing if so<br />
	/// <example>
	///     For example:<br />
	///     applicationTerminationService.OnCancelationPredicate
	///     (<br />
	///     (subscriber, subscriberList) =><br />
	///     {<br />
	///     if (subscriber is observer)<br />
	///     return false;<br />
	///     return true;<br />
	///     }
	///     );<br />
	/// </example>
	/// </summary>
	/// <param name="predicate"></param>
	public void OnCancelationPredicate( Func<IAsynchronousSubscriber<bool>, IEnumerable<Tuple<IAsynchronousSubscriber<bool>, bool>>, bool> predicate )
	{
		// Delegate += adds this predicate to any added before it instead of replacing them.
		CancelationPredicate += predicate;
	}
	
	public void Subscribe( IApplicationTerminationObserver observer, int priority = 0, AsynchronousPublisher.CallMode mode = AsynchronousPublisher.CallMode.Multiple )
	{
		ArgumentNullException.ThrowIfNull( observer, nameof( observer ) );
		
		// A non-null observer that is not also an IAsynchronousSubscriber<bool> is rejected with
		// ArgumentException, because the base publisher only stores that type.
		if( observer is not IAsynchronousSubscriber<bool> asyncSubscriber )
			throw new ArgumentException( "observer is of invalid type" );
		
		base.Subscribe( asyncSubscriber, priority, AsynchronousPublisher.CallMode.Multiple );
	}

	public void Unsubscribe( IApplicationTerminationObserver observer )
	{
		// There is no null check here, so a null observer fails the pattern test and raises
		// ArgumentException rather than ArgumentNullException.
		if( observer is not IAsynchronousSubscriber<bool> asyncSubscriber )
			throw new ArgumentException( "observer is of invalid type" );
		
		base.Unsubscribe( asyncSubscriber );
	}

	public void Close( CloseParameters closeParameters = null )
	{
		// Stored before the event is raised, so handlers read the values for this request; passing
		// null clears the previous parameters.
		CloseParameters = closeParameters;

		CloseRequested?.Invoke();
	}

	public event Action CloseRequested;
	public CloseParameters CloseParameters { get; set; }
}
