/*
 * Groups shared constants into nested types, so callers write names such as
 * GlobalConstants.TextBoxSettings.MaxNotesTextBoxCharLength. The class holds no state and no
 * logic. The values are const, so every assembly that uses them copies the value in at build time
 * and sees a change only after it is rebuilt.
 */
namespace Cyravex.Base.SelectionTool
{
    public class GlobalConstants
    {
        #region Application ModuleTypes

        public struct ApplicationMainType
        {
            public const string Tst = "TST";
            public const string TstCloud = "TSTCloud";
        }

        #endregion

        #region Application Properties

        public struct ApplicationProperties
        {
            /// <summary>
            /// Each value equals its member name through nameof, so these keys follow a rename.
            /// </summary>
            public const string WindowTitle = nameof(WindowTitle);
            public const string SplashScreenTitle = nameof(SplashScreenTitle);
            public const string LogFilePath = nameof(LogFilePath);
            public const string IpcCapdFile = nameof(IpcCapdFile);
        }

        #endregion

        #region CommercialCatalogTypes

        public struct CommercialCatalogType
        {
            public const string CA01 = nameof(CA01);
            public const string Member = "MEMBER";
            public const string Guest = "GUEST";
        }

        #endregion

        #region Extensions

        public struct File
        {
            /// <summary>
            /// Each extension comes with and without the leading dot. Path.GetExtension returns the
            /// dotted form, so compare its result against the dotted constant.
            /// </summary>
            public const string TiaCloudDottedExtension = ".tiacloud";
            public const string TiaCloudExtension = "tiacloud";
            public const string TiaDottedExtension = ".tia";
            public const string TiaExtension = "tia";
        }

        #endregion

        #region Methods

        public struct Methods
        {
            public const string RaiseCanExecuteChanged = nameof(RaiseCanExecuteChanged);
        }

        #endregion

        #region PlacementLocations

        public enum PlacementLocations
        {
            /// <summary>
            /// Implicit values count up from 0: LogicalNetworks is 0, Dc24Volt is 2 and
            /// PhysicalNetview is 5. Reordering the members would change any value stored or cast
            /// as int.
            /// </summary>
            LogicalNetworks,
            PhysicalNetworks,
            Dc24Volt,

            // Members that 016 uses (another version of this enum); added after the existing ones.
            Dc24VoltNetview,
            LogicalNetview,
            PhysicalNetview
        }

        #endregion

        #region Text

        public struct Text
        {
            /// <summary>
            /// This is a seven-character marker, not a control character, so finding it takes a
            /// string search rather than a char comparison.
            /// </summary>
            public const string NewlineCharacter = "###;###";
        }

        #endregion

        #region TextBox Settings

        public struct TextBoxSettings
        {
            public const int MaxNotesTextBoxCharLength = 1500;
            public const int MaxProjectTitleTextBoxCharLength = 128;
            public const int MaxCharLengthOfSpecialPriceAgreement = 50;
        }

        #endregion

        #region TIA Portal

        public struct TiaPortal
        {
            public const string FileExtension = "aml";
            public const string FileType = "AML";
        }

        #endregion
    }
}
