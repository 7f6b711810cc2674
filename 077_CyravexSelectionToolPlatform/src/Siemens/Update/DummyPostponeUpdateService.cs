using System.Windows;

namespace Cyravex.SelectionTool.Platform.Siemens.Update
{
    /// <summary>
    /// Never prompts the user and never allows an immediate installation.
    /// </summary>
    public class DummyPostponeUpdateService : IPostponeUpdateService
    {
        /// <summary>
        /// Shows the postpone dialog if necessary.
        /// </summary>
        /// <param name="updateInformation">The update information.</param>
        /// <returns><c>true</c> if the update can be performed imidiately. Otherwise <c>false</c>.</returns>
        public bool ShowPostponeDialog(UpdateInformation updateInformation) => false;
    }
}
