using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Bravaza.CSharpV8.Scripting;

/// <summary>
/// The C# script pool entry engine actions.
/// </summary>
public sealed class CSharpPoolActions
{
    /// <summary>
    /// Gets the script engine exposed methods.
    /// </summary>
    public Dictionary<string, MethodBase> Methods { get; }

    /// <summary>
    /// Gets the instance object the engine access globally.
    /// </summary>
    public object State { get; }

    /// <summary>
    /// Gets the engine global object such as script accessors.
    /// </summary>
    public object GlobalObject { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="CSharpPoolActions"/> class.
    /// </summary>
    /// <param name="state">The state object.</param>
    /// <param name="globalObject">The global object.</param>
    public CSharpPoolActions(object state, object globalObject)
    {
        // Only public methods declared on the state's own type count, skipping inherited ones and
        // property or event accessors; two overloads with one name make ToDictionary throw.
        Methods = state.GetType().GetMethods().Where(x => x.DeclaringType == state.GetType() && !x.IsSpecialName).ToDictionary(x => x.Name, x => (MethodBase)x);
        State = state;
        GlobalObject = globalObject;
    }

    /// <summary>
    /// Gets the script compile script routine debug unsafe stack trace.
    /// </summary>
    /// <returns>A string that describes the immediate frames of the stack trace.</returns>
    public string GetStackTrace() => Environment.StackTrace.ToString();

    /// <summary>
    /// Determines whether the engine has a specified method invocator action.
    /// </summary>
    /// <param name="name">The name of the specified method invocator action to find.</param>
    /// <returns>If the specified method invocator action exists; otherwise, false.</returns>
    public bool HasAction(string name) => Methods.ContainsKey(name ?? "");

    /// <summary>
    /// Invokes the specified script engine method name invocator declaration.
    /// </summary>
    /// <param name="name">The method reference name.</param>
    /// <param name="args">The invocator method arguments.</param>
    /// <returns>Always null.</returns>
    /// <exception cref="ScriptException">When the method name was not found.</exception>
    public object Invoke(string name, object[] args)
    {
        // A null name is rejected here because the dictionary lookup would throw on a null key.
        if (name is null || !Methods.TryGetValue(name, out var action))
        {
            throw new ScriptException("action not found: " + name);
        }

        // Any failure from the call, including the reflection wrapper exception, is rethrown as a
        // ScriptException carrying the message of the caught exception.
        try
        {
            action.Invoke(State, args);
        }
        catch (Exception ex)
        {
            throw new ScriptException(ex.Message, ex);
        }

        // The method's return value is discarded, so callers always get null.
        return null;
    }
}
