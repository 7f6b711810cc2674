using System;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Thrown when copied articles cannot be inserted into the solution graph (e.g. no device for
    /// the selected slot).
    /// </summary>
    public class InsertStrategyException : Exception
    {
        public InsertStrategyException(string message) : base(message)
        {
        }
    }
}
