namespace Cyravex.Base.Prism.SelectionTool.Plugin.Tasks
{
    using System;

    /// <summary>
    /// Tracks background operations, keyed by a string key and a calculation id. Start and End must
    /// be called in pairs with the same key and id, or the operation stays pending and
    /// WaitForPendingOperations keeps waiting on it.
    /// </summary>
    public interface IPendingOperationsService
    {
        /// <summary>
        /// Wait for pending thread to complete.
        /// </summary>
        /// <param name="allowIgnore">If true, allows the user to ignore the operation.</param>
        /// <returns>Returns true if no thread is pending or user cancels pending threats. Returns false if user ignored pending thread.</returns>
        bool WaitForPendingOperations(bool allowIgnore = true);

        /// <summary>
        /// Notifies the service that the pending of the thread for <paramref name="key"/> is done.
        /// </summary>
        /// <param name="key">The key to get notified for.</param>
        /// <param name="calculationId">The Id of the Calculation to get notified for.</param>
        void End(string key, Guid calculationId);

        /// <summary>
        /// Notifies the service that the thread for <paramref name="key"/> shall pend.
        /// </summary>
        /// <param name="objectId">Id of the object which shall cancel the type of thread.</param>
        /// <param name="key">The key to get notified for.</param>
        /// <param name="calculationId">Id of the calculation which was canceled.</param>
        void Start(string objectId, string key, Guid calculationId);
    }
}
