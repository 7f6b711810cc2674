/*
 * Exception subclass that carries no state of its own; its three constructors pass an optional
 * message and inner exception to System.Exception.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector
{
    public class ArticleSelectorPresenterException : Exception
    {
        public ArticleSelectorPresenterException()
        {
        }

        public ArticleSelectorPresenterException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the caught exception as InnerException so its stack trace survives the wrapping.
        /// </summary>
        public ArticleSelectorPresenterException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
