/*
 * Declares a close-request service. Observers subscribe with a priority and a call mode, Close
 * takes optional CloseParameters, and events report the request, each reply and the point when all
 * subscribers have replied.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Cyravex.DesignPatterns;
using Cyravex.Windows.Threading;

namespace Cyravex.Windows.ApplicationTermination
{
    public interface IApplicationTerminationService
    {
        void CallSubscribers();

        void Clear();

        void Close(CloseParameters closeParameters = null);

        CloseParameters CloseParameters { get; set; }

        Dispatcher ContextDispatcher { get; set; }

        IApplicationTerminationObserver CreateObserver();


        IEnumerable<IApplicationTerminationObserver> Observers { get; }

        /// <summary>
        /// The predicate gets the asking subscriber and the collected subscriber and answer pairs,
        /// and returns a bool that decides cancelation.
        /// </summary>
        void OnCancelationPredicate(Func<IAsynchronousSubscriber<bool>, IEnumerable<Tuple<IAsynchronousSubscriber<bool>, bool>>, bool> predicate);


        /// <summary>
        /// When omitted, priority is 0 and mode is CallMode.Multiple.
        /// </summary>
        void Subscribe(IApplicationTerminationObserver observer, int priority = 0,
            AsynchronousPublisher.CallMode mode=AsynchronousPublisher.CallMode.Multiple);

        void Unsubscribe(IApplicationTerminationObserver observer);



        /// <summary>
        /// Fired when all subpscribers have replied to the close request.
        /// </summary>
        event Action AllSubscribersReplied;

        event Action<object, bool> Callback;


        event Action CloseRequested;
    }

}
