/*
 * Exception type with the usual three constructors, each passing its arguments straight to
 * Exception.
 */
using System;

namespace Cyravex.Base.Exceptions;

public class ConfigurationWizardServiceException : Exception
{
    public ConfigurationWizardServiceException() { }
    
    public ConfigurationWizardServiceException(string? message) : base(message) { }

    /// <summary>
    /// Keeps the given exception as InnerException so the cause stays available.
    /// </summary>
    public ConfigurationWizardServiceException(string? message, Exception? inner) : base(message, inner) { }
}
