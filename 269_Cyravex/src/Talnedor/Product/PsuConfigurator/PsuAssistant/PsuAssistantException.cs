// PsuAssistantException: an error inside the power-supply assistant (unknown page element, failed auto connection).
using System;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant
{
    public class PsuAssistantException : Exception
    {
        public PsuAssistantException(string message) : base(message)
        {
        }

        public PsuAssistantException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
