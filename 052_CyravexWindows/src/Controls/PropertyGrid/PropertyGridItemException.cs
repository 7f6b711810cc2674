/*
 * Exception type for property grid items, with the usual constructors passing a message and an
 * optional inner exception to Exception.
 */
using System;

namespace Cyravex.Windows.Controls.PropertyGrid;

class PropertyGridItemException : Exception
{
    #region Public Constructors

    public PropertyGridItemException()
    {
    }

    public PropertyGridItemException(string message)
        : base(message)
    {
    }

    public PropertyGridItemException(string message, Exception inner)
        : base(message, inner)
    {
    }

    #endregion Public Constructors
}
