/*
 * Exception type for the share-project module, with the standard three constructor forms.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject;

public class ShareProjectException:Exception
{
    public ShareProjectException()
    {
    }

    public ShareProjectException(string message) : base(message)
    {
    }

    /// <summary>
    /// Keeps the underlying cause as InnerException.
    /// </summary>
    public ShareProjectException(string message, Exception inner) : base(message, inner)
    {
    }
}
