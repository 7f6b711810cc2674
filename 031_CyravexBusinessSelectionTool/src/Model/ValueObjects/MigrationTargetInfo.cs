/*
 * Describes the migration of a source order number: the alternatives keyed by int, a message with
 * its severity string, and the chosen target.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Model.ValueObjects
{
    public class MigrationTargetInfo
    {
        #region fields

        private MigrationAlternative _migrationTargetMlfbs;

        #endregion fields

        #region properties

        public string SourceMlfb { get; set; }

        /// <summary>
        /// A single alternative does not count, so at least two entries are needed.
        /// </summary>
        public bool HasAlternatives => MigrationAlternatives != null && MigrationAlternatives.Count > 1;

        public Dictionary<int, MigrationAlternative> MigrationAlternatives { get; set; }

        public string MigrationInformation { get; set; }

        public string MigrationInformationType { get; set; }

        public bool MigrationTargetAvailable { get; set; }

        public MigrationAlternative MigrationTargetMlfbs
        {
            // Never returns null; until an alternative is selected, each read creates a new empty
            // alternative.
            get => _migrationTargetMlfbs ?? new MigrationAlternative(Enumerable.Empty<string>());
            private set => _migrationTargetMlfbs = value;
        }

        #endregion properties

        public void SelectAlternative(int alternativeKey)
        {
            // The key must exist in MigrationAlternatives, or the dictionary indexer throws.
            MigrationTargetMlfbs = MigrationAlternatives[alternativeKey];
        }

        #region nested types

        public struct InfoType
        {
            public const string Info    = "Info";
            public const string Warning = "Warning";
            public const string Error   = "Error";
        }

        #endregion nested types
    }
}
