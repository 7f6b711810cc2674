/*
 * Holds the reflection pieces of a wrapped delegate: the argument type, the delegate itself, its
 * runtime type, its method and its target. Subclass constructors set them, and Dispose has an
 * empty body.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace Cyravex
{
    [DebuggerDisplay(
        "ArgumentType={ArgumentType}, Delegate={Delegate}, DelegateType={DelegateType}, Method={Method}, Target={Target}"
        )]
    public abstract class NormalizedDelegate : IDisposable
    {
        public Type ArgumentType { get; protected set; }

        public object Delegate { get; protected set; }

        public Type DelegateType { get; protected set; }

        public MethodInfo Method { get; protected set; }

        public object Target { get; protected set; }

        #region Public Methods

        public void Dispose()
        {
        }

        #endregion
    }
}
