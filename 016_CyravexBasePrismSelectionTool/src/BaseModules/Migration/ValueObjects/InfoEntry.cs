/*
 * Holds one migration message: a severity level and a text id, plus, optionally, the identifiable
 * it concerns and the names of the objects involved. The two-argument constructor leaves
 * SourceIdentifiable and InvolvedObjects null.
 */
using SettingsDevice = Cyravex.Business.SelectionTool.Model.Identifiable;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.ValueObjects
{
    public class InfoEntry
    {
        public InfoEntry(Model.MigrationInformationType errorLevel, string textId)
        {
            Level = errorLevel;
            TextId = textId;
        }

        public InfoEntry(Model.MigrationInformationType errorLevel, string textId,
            SettingsDevice sourceIdentifiable, string[] involvedObjects = null)
        {
            Level = errorLevel;
            TextId = textId;
            SourceIdentifiable = sourceIdentifiable;
            InvolvedObjects = involvedObjects;
        }

        public string[] InvolvedObjects { get; set; }
        /// <summary>
        /// Level has a private setter, so it is fixed by whichever constructor is used, while the
        /// other properties stay writable.
        /// </summary>
        public Model.MigrationInformationType Level { get; private set; }
        public SettingsDevice SourceIdentifiable { get; set; }
        public string TextId { get; set; }
    }
}
