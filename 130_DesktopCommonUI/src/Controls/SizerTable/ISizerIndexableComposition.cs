/*
 * Declares one integer Index that implementers must let callers both read and write.
 */
namespace Desktop.Common.UI.Controls.SizerTable
{
    public interface ISizerIndexableComposition
    {
        int Index { get; set; }
    }
}
