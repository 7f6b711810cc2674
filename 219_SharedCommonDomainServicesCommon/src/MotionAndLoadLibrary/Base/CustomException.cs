using System;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;

/// <summary>
/// Base of the exceptions the motion and load library throws itself.
/// </summary>
[Serializable]
public class CustomException : Exception
{
    public CustomException()
    {
    }

    public CustomException(string message)
        : base(message)
    {
    }

    public CustomException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
