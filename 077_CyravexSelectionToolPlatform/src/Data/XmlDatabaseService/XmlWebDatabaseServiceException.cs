/*
 * A separate exception type with the same three constructors; neither type derives from the other,
 * so a handler for one never catches the other.
 */
using System;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService
{
    public class XmlWebDatabaseServiceException : Exception
    {
        public XmlWebDatabaseServiceException() { }
        public XmlWebDatabaseServiceException(string message) : base(message) { }
        public XmlWebDatabaseServiceException(string message, Exception inner) : base(message, inner) { }
    }
}
