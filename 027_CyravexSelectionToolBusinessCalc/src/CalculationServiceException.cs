/*
 * Defines an Exception subclass with no added state; its three constructors pass any message and
 * inner exception straight to Exception.
 */
using System;

namespace Cyravex.SelectionTool.Business.Calculation;

public class CalculationServiceException : Exception
{
    public CalculationServiceException()
    { }

    public CalculationServiceException(string message) : base(message)
    { }

    public CalculationServiceException(string message, Exception inner) : base(message, inner)
    { }
}
