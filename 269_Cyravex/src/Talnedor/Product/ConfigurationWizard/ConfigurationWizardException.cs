/*
 * Defines an exception type for configuration wizard errors, with the three standard constructors
 * passing message and inner exception to Exception.
 */
using System;

namespace Cyravex.Talnedor.Product.ConfigurationWizard
{
    public class ConfigurationWizardException : Exception
    {
        public ConfigurationWizardException()
        {
        }

        public ConfigurationWizardException(string message) : base(message)
        {
        }

        public ConfigurationWizardException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
