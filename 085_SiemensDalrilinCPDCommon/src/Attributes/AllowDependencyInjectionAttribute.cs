// Missing type of this part, written from its callers (089's main circuit sub module): marks a class that may be built by the container.
using System;

namespace Siemens.Dalrilin.CPD.Common.Attributes
{
    /// <summary>
    /// Marks a class that the dependency injection container may create and hand in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class AllowDependencyInjectionAttribute : Attribute
    {
    }
}
