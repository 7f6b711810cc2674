/*
 * A custom exception type with the three usual Exception constructors, each forwarding its
 * arguments unchanged to the base class.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.ImageGenerator
{
    public class ArticleImageException : Exception
    {
        #region Construction

        public ArticleImageException()
        {
        }

        public ArticleImageException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception as InnerException, so its stack trace is not lost when
        /// rethrown.
        /// </summary>
        public ArticleImageException(string message, Exception inner)
            : base(message, inner)
        {
        }

        #endregion
    }
}
