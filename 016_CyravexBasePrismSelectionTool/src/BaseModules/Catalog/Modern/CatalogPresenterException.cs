using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern
{
    /// <summary>
    /// Represents an exception which occured in the CatalogPresenter
    /// </summary>
    public class CatalogPresenterException : Exception
    {
        #region Constructors

        /// <summary>
        /// Creates a new <seealso cref="CatalogPresenterException"/>.
        /// </summary>
        public CatalogPresenterException()
        {
        }

        /// <summary>
        /// Creates a new <seealso cref="CatalogPresenterException"/>.
        /// </summary>
        /// <param name="message">Message which describes the exception.</param>
        public CatalogPresenterException(string message) : base(message)
        {
        }

        /// <summary>
        /// Creates a new <seealso cref="CatalogPresenterException"/>.
        /// </summary>
        /// <param name="message">Message which describes the exception.</param>
        /// <param name="inner">Exception which lead to this exception.</param>
        public CatalogPresenterException(string message, Exception inner) : base(message, inner)
        {
        }
        #endregion
    }
}
