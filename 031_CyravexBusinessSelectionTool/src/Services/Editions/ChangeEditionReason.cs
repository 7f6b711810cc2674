using System.Linq;

namespace Cyravex.Business.SelectionTool.Services.Editions
{
    /// <summary>
    /// Reason why an ActualEditionChanged Event is thrown
    /// </summary>
    public enum ChangeEditionReason
    {
        /// <summary>
        /// The ActualEdition changed because another Decision was made in the MetaManager
        /// </summary>
        ActualEditionChanged = 0,

        /// <summary>
        /// The ActualEdition was deleted. This normally happens when the last device with this Edition is deleted
        /// </summary>
        ActualEditionDeleted = 1,

        /// <summary>
        /// The ActualEdition could not be loaded from definition file.
        /// The Edition versions of the file and the decision are different
        /// </summary>
        ActualEditionLoadError = 2,

        /// <summary>
        /// The User selected another Edition (e.g. via menu or checklist)
        /// </summary>
        EditionSwitched = 3,
    }
}
