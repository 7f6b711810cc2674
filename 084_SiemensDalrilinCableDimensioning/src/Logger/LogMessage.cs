/*
 * Formats a log entry as "(Type) - Src - Text", for example "(Info) - Ns.Step - Started", and
 * caches it on the first read of CompleteLine. Because the type part is never empty, the line is
 * built once, so edits to the args made after that read don't show.
 */
using System.Text;

namespace Siemens.Dalrilin.CableDimensioning.Logger;

public class LogMessage
{
    private string? m_CompleteLine;
    private readonly LogMessageArgs m_Args;
    public string CompleteLine
    {
        get
        {
            if (string.IsNullOrEmpty(m_CompleteLine))
            {
                m_CompleteLine = CreateCompleteLineMessage();
            }

            return m_CompleteLine;
        }
    }

    public LogMessage(LogMessageArgs args)
    {
        m_Args = args;
    }

    private string CreateCompleteLineMessage()
    {
        var sb = new StringBuilder();
        sb.Append("(" + m_Args.Type + ")");
        sb.Append(" - ");
        sb.Append(m_Args.Src);
        sb.Append(" - ");
        sb.Append(m_Args.Text);
        return sb.ToString();
    }
}
