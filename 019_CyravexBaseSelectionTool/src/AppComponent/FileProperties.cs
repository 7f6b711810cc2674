// FileProperties: the project file the program currently works on (missing from the first commit; the print, share,
// export and load/save code read its path).
namespace Cyravex.Base.Prism.SelectionTool.AppComponent
{
    public class FileProperties
    {
        /// <summary>
        /// Full path of the open project file (".tia", ".tiacloud", ...); empty while the project is unsaved.
        /// </summary>
        public string ActivTiaFilePath { get; set; }
    }
}
