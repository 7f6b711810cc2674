namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups.AcknowledgedHandlers
{
    /// <summary>
    /// Describes a method that can be called to indicate that it has been acknowledged and should not be opened again.
    /// </summary>
    public interface IAcknowledgedHandler
    {
        /// <summary>
        /// Acknowledge it.
        /// </summary>
        void Acknowledge();

        /// <summary>
        /// Can it be acknowledged
        /// </summary>
        /// <returns><c>true</c>if it can be acknowledged, <c>false</c>if not.</returns>
        bool CanAcknowledge();

        /// <summary>
        /// Has is finally been acknowledged.
        /// </summary>
        /// <returns><c>true</c>if it has been finally acknowledged, <c>false</c>if not.</returns>
        bool IsAcknowledged();
    }
}
