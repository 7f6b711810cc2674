/*
 * Holds what a report is built from, either an IEC feeder with its result or a UL feeder with its
 * result, plus the text provider. It produces the report lazily, as a FlowDocument and then as an
 * RTF string. The GetText overloads return empty text instead of calling a missing provider.
 */
using System.Windows.Documents;
using Cyravex.Plugin.Product.LoadFeeder2;
using Siemens.Dalrilin.CableDimensioning.Calculation;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport
{
    public class ReportBase
    {
        /// <summary>
        /// Cache for the RTF conversion; empty means not yet converted.
        /// </summary>
        private string m_FlowDocumentRtfStr = string.Empty;

        internal const string PlaceHolder = "-";
        internal FlowDocument? FlowDocumentInternal;
        internal IFeederIec? FeederIec;
        internal IFeederUl? FeederUl;
        internal CableDimensioningSavingResult? ResultIec;
        internal CableDimensioningSavingResultUl? ResultUl;
        internal ITextProvider? TextProvider;
        /// <summary>
        /// Calls CreateFlowDocument only while FlowDocumentInternal is null; because the base
        /// version leaves it null, every read retries until an override assigns a document.
        /// </summary>
        public FlowDocument? FlowDocument
        {
            get
            {
                if (FlowDocumentInternal == null)
                {
                    CreateFlowDocument();
                }

                return FlowDocumentInternal;
            }
        }

        public string FlowDocumentRtfStr
        {
            get
            {
                // Converts once and caches; if the conversion returns an empty string, the next
                // read converts again.
                if (string.IsNullOrEmpty(m_FlowDocumentRtfStr))
                {
                    m_FlowDocumentRtfStr = FlowDocumentHelpers.FlowDocumentToRtfString(FlowDocument);
                }

                return m_FlowDocumentRtfStr;
            }
        }


        /// <summary>
        /// The IEC constructor never sets ResultUl, so it keeps its default of null.
        /// </summary>
        public ReportBase(IFeederIec feeder, CableDimensioningSavingResult result, ITextProvider? textProvider)
        {
            FeederIec = feeder;
            FeederUl = null;
            ResultIec = result;
            TextProvider = textProvider;
        }

        public ReportBase(IFeederUl feeder, CableDimensioningSavingResultUl result, ITextProvider? textProvider)
        {
            FeederIec = null;
            FeederUl = feeder;
            ResultIec = null;
            ResultUl = result;
            TextProvider = textProvider;
        }

        /// <summary>
        /// The FlowDocument getter returns whatever this leaves in FlowDocumentInternal; the base
        /// version clears it.
        /// </summary>
        internal virtual void CreateFlowDocument()
        {
            FlowDocumentInternal = null;
        }

        internal System.Globalization.CultureInfo? GetCulture()
        {
            return TextProvider?.GetCurrentCulture();
        }

        internal string GetText(string id)
        {
            // An empty id or a missing provider yields an empty string rather than an exception;
            // the two overloads below do the same.
            if (string.IsNullOrEmpty(id) || TextProvider == null)
            {
                return string.Empty;
            }

            return TextProvider.GetText(id);
        }

        internal string GetText(string id, params string[] parameter)
        {
            if (string.IsNullOrEmpty(id) || TextProvider == null)
            {
                return string.Empty;
            }

            return TextProvider.GetText(id, parameter);
        }

        internal string GetText(string id, string arg)
        {
            if (string.IsNullOrEmpty(id) || TextProvider == null)
            {
                return string.Empty;
            }

            return TextProvider.GetText(id, arg);
        }

        /// <summary>
        /// Is the load of the feeder located outside the cabinet
        /// </summary>
        internal bool IsOutSideLoad()
        {
            // False when there is no IEC feeder or no associated load, as for a UL report.
            return FeederIec?.AssociatedLoad?.LoadLocation == LoadLocation.OutsideCabinet;
        }
    }
}
