/*
 * Custom exception type that adds no state of its own; each of its three constructors passes its
 * arguments to the matching System.Exception constructor.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser
{
    public class ArticleChooserPresenterException : Exception
    {
        public ArticleChooserPresenterException()
        { }

        public ArticleChooserPresenterException(string message)
            : base(message)
        { }

        /// <summary>
        /// The inner exception is kept as InnerException, so the failure that caused this one stays
        /// reachable.
        /// </summary>
        public ArticleChooserPresenterException(string message, Exception inner)
            : base(message, inner)
        { }
    }
}
