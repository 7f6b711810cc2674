// Interface stand-in for tests: answers each call through a handler, else with the return type's default.
using System;
using System.Linq;
using System.Reflection;

namespace Dalrilin.CPD.Designer.Tests;

/// <summary>
/// DispatchProxy.Create builds an object implementing T whose every call lands in Invoke below;
/// DispatchProxy accepts only interfaces for T.
/// </summary>
public class Fake<T> : DispatchProxy where T : class
{
    /// <summary>
    /// Receives the method name, with property getters named "get_X", and the call's arguments;
    /// null means no handler.
    /// </summary>
    private Func<string, object[], object> _handler;

    public static T Of(Func<string, object[], object> handler = null)
    {
        // The proxy's runtime type derives from Fake<T>, so the cast through object reaches the
        // handler field.
        T proxy = Create<T, Fake<T>>();
        ((Fake<T>)(object)proxy)._handler = handler;
        return proxy;
    }

    /// <summary>
    /// A non-null handler answer wins; otherwise a value type gets a new default instance (0 for
    /// int, false for bool) and reference types and void get null. So a handler can never make a
    /// value-type member return null.
    /// </summary>
    protected override object Invoke(MethodInfo method, object[] args)
        => _handler?.Invoke(method.Name, args)
           ?? (method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null);
}

/// <summary>Host settings stand-in for tests: every interface-typed member answers with another such stand-in, values with defaults.</summary>
public static class DeepFake
{
    public static T Of<T>() where T : class => (T)Of(typeof(T));

    /// <summary>
    /// Each call builds a handler for one interface type; created caches nested objects per member
    /// name, so repeated reads of a property return the same object.
    /// </summary>
    private static object Of(Type type)
    {
        var of = typeof(Fake<>).MakeGenericType(type).GetMethod("Of")!;
        var created = new System.Collections.Generic.Dictionary<string, object>();
        Func<string, object[], object> handler = null;
        handler = (name, args) =>
        {
            // "get_Foo" becomes "Foo", and other names are used as they are; base interfaces are
            // searched too, because GetProperty on an interface type does not look into the
            // interfaces it inherits.
            var property = type.GetProperty(name.StartsWith("get_") ? name[4..] : name)
                           ?? type.GetInterfaces().Select(i => i.GetProperty(name.StartsWith("get_") ? name[4..] : name)).FirstOrDefault(p => p != null);
            // Only interface-typed properties get a nested fake; everything else returns null, so
            // Fake falls back to its defaults.
            if (property != null && property.PropertyType.IsInterface)
            {
                return created.TryGetValue(name, out var existing) ? existing : created[name] = Of(property.PropertyType);
            }

            return null;
        };
        // The type is known only at run time, so Fake<type>.Of is called through reflection.
        return of.Invoke(null, [handler]);
    }
}
