/*
 * Exception type for an invalid article, offering the usual constructors: none, a message, or a
 * message with an inner exception.
 */
using System;

namespace Shared.Common.DomainModel.Commons.Validation;

[Serializable]
public class InvalidArticleException : Exception
{
    public InvalidArticleException()
    {
    }

    public InvalidArticleException(string message)
        : base(message)
    {
    }

    public InvalidArticleException(string message, Exception inner)
        : base(message, inner)
    {
    }
}
