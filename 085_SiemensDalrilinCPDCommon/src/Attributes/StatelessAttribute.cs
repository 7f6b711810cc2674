// Missing type of this part, written from its callers (089's fuse filters): marks a class that keeps no state of its own.
using System;

namespace Siemens.Dalrilin.CPD.Common.Attributes
{
    /// <summary>
    /// Marks a class whose instances hold no state of their own besides what they are given.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class StatelessAttribute : Attribute
    {
    }
}
