using System;
using System.Reflection;

namespace Desktop.Infrastructure.Tests;

/// <summary>Interface stand-in for tests: answers each call through a handler, else with the return type's default.</summary>
public class Fake<T> : DispatchProxy where T : class
{
    private Func<string, object[], object> _handler;

    public static T Of(Func<string, object[], object> handler = null)
    {
        T proxy = Create<T, Fake<T>>();
        ((Fake<T>)(object)proxy)._handler = handler;
        return proxy;
    }

    protected override object Invoke(MethodInfo method, object[] args)
        => _handler?.Invoke(method.Name, args)
           ?? (method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null);
}
