/*
 * Base class for UL reports. It holds the feeder, the result, the text provider and the culture,
 * and it creates the flow document lazily and caches its RTF string. Derived classes override
 * CreateFlowDocument to fill m_FlowDocument. The base version clears it to null, so FlowDocument
 * returns null unless a derived class overrides it. The culture field is not set here and is left
 * for derived classes.
 */
using System.Globalization;
using System.Windows.Documents;

using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport;

public class ReportUlBase
{
    internal const string PlaceHolder = "-";

    protected FlowDocument m_FlowDocument;
    protected IFeederUl m_Feeder;
    protected CableDimensioningSavingResultUl m_Result;
    protected ITextProvider m_TextProvider;
    protected CultureInfo m_CurrentCulture;

    public FlowDocument FlowDocument
    {
        get
        {
            // The document is built on first access. If an override leaves it null, it is rebuilt
            // on every access.
            if (m_FlowDocument == null)
            {
                CreateFlowDocument();
            }

            return m_FlowDocument;
        }
    }

    public string FlowDocumentRtfStr
    {
        get
        {
            // The RTF string is cached after the first non-empty conversion. An empty conversion
            // result is recomputed on each access.
            if (string.IsNullOrEmpty(m_FlowDocumentRtfStr))
            {
                m_FlowDocumentRtfStr = FlowDocumentHelpers.FlowDocumentToRtfString(FlowDocument);
            }

            return m_FlowDocumentRtfStr;
        }
    }

    private string m_FlowDocumentRtfStr = string.Empty;

    public ReportUlBase(IFeederUl feeder, CableDimensioningSavingResultUl result, ITextProvider textProvider)
    {
        m_Feeder = feeder;
        m_Result = result;
        m_TextProvider = textProvider;
    }

    internal virtual void CreateFlowDocument()
    {
        m_FlowDocument = null;
    }

    internal CultureInfo GetCulture()
    {
        return m_TextProvider?.GetCurrentCulture();
    }

    internal string GetText(string id)
    {
        // An empty id, or a missing text provider, returns an empty string instead of calling the
        // provider.
        return string.IsNullOrEmpty(id) || m_TextProvider == null ? string.Empty : m_TextProvider.GetText(id);
    }

    internal string GetText(string id, string arg)
    {
        return string.IsNullOrEmpty(id) || m_TextProvider == null ? string.Empty : m_TextProvider.GetText(id, arg);
    }
}
