/*
 * Defines ten direction values, eight linear and two rotary, and a contract for copy, cut, paste
 * and clipboard text, where every operation takes an integer index.
 */
namespace Desktop.Common.UI.Controls.SizerTable
{
    public enum MotionDirectionCellDirection
    {
        LinearDown,
        LinearDownLeft,
        LinearDownRight,
        LinearLeft,
        LinearRight,
        LinearUp,
        LinearUpLeft,
        LinearUpRight,
        RotaryCW,
        RotaryCCW,
    }
    public interface ISizerCopyPasteableComposition
    {
        void Copy(int sourceIndex);
        void Cut(int sourceIndex);
        /// <summary>
        /// wasCut is supplied by the caller, so the implementer cannot tell on its own whether the
        /// content came from Cut or Copy.
        /// </summary>
        void Paste(int targetIndex, bool wasCut);
        bool CanPaste(int targetIndex);
        string CreateClipboardText(int sourceIndex);
    }
}
