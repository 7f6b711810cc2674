/*
 * Exception carrying only a message, with no inner exception or data.
 */
namespace Cyravex.Rule
{
    using System;

    public class RulesEngineException : Exception
    {
        public RulesEngineException(string message) : base(message)
        {
        }
    }
}
