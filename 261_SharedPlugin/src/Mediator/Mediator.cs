/*
 * Routes graph change objects to the handlers registered for their type. Register stores a handler
 * array under the generic type argument. Dispatch looks that array up by the change's runtime type
 * and calls each handler in array order: directly when the handler implements the interface for
 * the static type, and through reflection when it implements it only for the runtime type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Shared.Plugin.Mediator
{
    public class Mediator : IGraphChangeDispatcher
    {
        public Mediator Register<TGraphChange>(params IGraphChangeHandler<TGraphChange>[] handlers)
            where TGraphChange : GraphChangeBase
        {
            // Dictionary.Add throws ArgumentException if the type is already present, so each
            // change type can be registered only once.
            _subscriptions.Add(typeof(TGraphChange), handlers);
            return this;
        }

        public void Dispatch<TGraphChange>(TGraphChange graphChange)
            where TGraphChange : GraphChangeBase
        {
            // The lookup uses the runtime type, so a change registered under a base type but
            // passed as a derived instance is not found.
            var graphChangeType = graphChange.GetType();
            if (!_subscriptions.TryGetValue(graphChangeType, out IGraphChangeHandler[] handlerArray))
            {
                throw new InvalidOperationException($"{graphChangeType} is not registered.");
            }

            foreach (var handler in handlerArray)
            {
                // Handlers that implement the interface neither for TGraphChange nor for the
                // runtime type are skipped without error.
                if (handler is IGraphChangeHandler<TGraphChange> typed)
                {
                    typed.Handle(graphChange);
                }
                else
                {
                    var handlerInterface = typeof(IGraphChangeHandler<>).MakeGenericType(graphChangeType);
                    if (handlerInterface.IsInstanceOfType(handler))
                    {
                        try
                        {
                            handlerInterface.GetMethod("Handle", new[] { graphChangeType }).Invoke(handler, new object[] { graphChange });
                        }
                        catch (TargetInvocationException ex) when (ex.InnerException != null)
                        {
                            // Rethrows the handler's own exception with its original stack trace
                            // instead of the reflection wrapper, and stops any remaining handlers.
                            ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                        }
                    }
                }
            }
        }

        protected readonly Dictionary<Type, IGraphChangeHandler[]> _subscriptions = new Dictionary<Type, IGraphChangeHandler[]>();
    }
}
