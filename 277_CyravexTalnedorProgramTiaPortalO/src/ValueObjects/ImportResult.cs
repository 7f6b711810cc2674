/*
 * Holds, without setters, a Windows Forms dialog result together with a flag telling whether a
 * file was loaded.
 */
using System.Windows.Forms;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.ValueObjects
{
    public class ImportResult
    {
        public ImportResult(DialogResult result, bool fileLoaded)
        {
            Result = result;
            FileLoaded = fileLoaded;
        }

        public DialogResult Result { get; }
        public bool FileLoaded { get; }
    }
}
