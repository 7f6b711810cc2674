namespace Cyravex.Base.Windows.Prism.Dialogs
{
    /// <summary>
    ///     Stellt eine Erweiterung der Klasse <see cref="FileFilter" /> im kontext des Filter in FileDialogs dar
    /// </summary>
    public class FileDialogFilterTuple
    {
        /// <summary>
        ///     Erstellt einen neuen FileDialogFilterTuple mit den angegebenen Filter Werten
        /// </summary>
        /// <param name="fileType">
        ///     Bezeichnung des Filteres des Filetyps (Das was in dem schmalen Feld über den OK/Cancel knöpfen
        ///     steht
        /// </param>
        /// <param name="fileExtension">Die File-Extension auf die gefiltert werden soll</param>
        public FileDialogFilterTuple(string fileType, string fileExtension)
        {
            // No checks; null values become part of the filter text as they are.
            FileType = fileType;
            FileExtension = fileExtension;
        }

        /// <summary>
        ///     FileExtension, welche für den Filter verwendet werden soll
        /// </summary>
        public string FileExtension { get; }

        /// <summary>
        ///     Bezeichnung des Filters
        /// </summary>
        public string FileType { get; }
    }
}
