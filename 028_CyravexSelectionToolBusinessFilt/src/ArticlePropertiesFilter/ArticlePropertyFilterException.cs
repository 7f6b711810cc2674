/*
 * Exception type carrying only a message, passed through to the base Exception.
 */
using System;

namespace Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter;

public class ArticlePropertyFilterException : Exception
{
    /// <inheritdoc />
    public ArticlePropertyFilterException(string message)
        : base(message)
    {
    }
}
