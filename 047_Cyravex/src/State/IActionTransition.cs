/*
 * Transition contract exposing a parameterless Action associated with it.
 */
using System;

namespace Cyravex.State
{
    public interface IActionTransition
    {
        Action Action { get; }
    }
}
