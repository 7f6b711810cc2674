/*
 * Declares an exception type that derives directly from Exception, with constructors taking
 * nothing, a message, or a message plus an inner exception.
 */
using System;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService
{
    public class XmlDatabaseServiceException : Exception
    {
        public XmlDatabaseServiceException() {}
        public XmlDatabaseServiceException(string message) :base(message) {}
        public XmlDatabaseServiceException(string message, Exception inner) : base(message, inner) { }
    }
}
