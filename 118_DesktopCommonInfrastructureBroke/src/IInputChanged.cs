using System;

namespace Desktop.Common.Infrastructure.Broker
{
    /// <summary>
    /// Interface for broker implementations when the input changes.
    /// </summary>
    public interface IInputChanged
    {
        /// <summary>
        /// need to be intercepted when a input has been changed.
        /// </summary>
        void OnRelevantInputChanged(object sender, EventArgs e);
    }
}
