// Missing from the first commit: the error of reading, writing or running an update (UpdateHelper and the update providers throw and log it).
using System;

namespace Cyravex.SelectionTool.Platform.Siemens.Update
{
    public class UpdateException : Exception
    {
        public UpdateException()
        {
        }

        public UpdateException(string message) : base(message)
        {
        }

        public UpdateException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
