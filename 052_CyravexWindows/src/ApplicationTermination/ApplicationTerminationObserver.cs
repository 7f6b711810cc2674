/*
 * Relays a termination vote: OnPublisherNotification stores the publisher's callback and raises
 * PublisherNotification, after which a handler calls Terminate to send this observer and its allow
 * flag back through that callback.
 */
using System;
using System.Diagnostics;
using Cyravex.DesignPatterns;

namespace Cyravex.Windows.ApplicationTermination;

[DebuggerDisplay( "Target={PublisherNotification.Target}" )]
public class ApplicationTerminationObserver : IApplicationTerminationObserver
{
	private Action<object, bool> _publisherCallback;

	public event Action PublisherNotification;
	
	public void Terminate( bool allow )
	{
		_publisherCallback?.Invoke( this, allow );
	}
	
	public void OnPublisherNotification( Action<object, bool> publisherCallback )
	{
		_publisherCallback = publisherCallback;
		
		PublisherNotification?.Invoke();
	}
}
