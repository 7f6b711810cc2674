using System;

namespace Cyravex.Base.SelectionTool.Printing
{
    /// <summary>
    /// Werfen wird im PrintManager eine Exception, die diesen Typ hat.
    /// </summary>
    public class PrintManagerException : Exception
    {
        ///// ctor                                                        /////////////////////////////////////////////////

        /// <summary>
        /// Instantiiert eine Exception des Typs PrintManagerException,
        /// ohne Exceptiontext
        /// </summary>
        public PrintManagerException()
            : base()
        {
        }

        /// <summary>
        /// Instantiiert eine Exception des Typs PrintManagerException,
        /// mit einem Exceptiontext
        /// </summary>
        /// <param name="message">Exceptiontext</param>
        public PrintManagerException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Instantiiert eine Exception des Typs PrintManagerException,
        /// mit einem Exceptiontext und einer unterliegenden Exception
        /// </summary>
        /// <param name="message">Exceptiontext</param>
        /// <param name="inner">Unterliegende Exception</param>
        public PrintManagerException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
