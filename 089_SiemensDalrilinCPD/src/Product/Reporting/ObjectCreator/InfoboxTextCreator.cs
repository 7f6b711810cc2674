/*
 * Produces the infobox text for a feeder by fetching its calculation result and wrapping it in a
 * printing report, then returning the report's FlowDocumentRtfStr. The UL path also fetches infeed
 * settings, and it passes the text provider and the disclaimer service separately rather than the
 * whole service.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CalculationReport.Merges;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator
{
    internal class InfoboxTextCreator
    {
        /// <summary>
        /// May be null. Every access uses null-conditionals, so a missing service or data provider
        /// means a null result or null settings reach the report rather than an exception here.
        /// </summary>
        private readonly ICpdService? m_CpdServices;

        public InfoboxTextCreator(ICpdService? cpdservice)
        {
            m_CpdServices = cpdservice;
        }

        public string GetIecText(IFeederIec feeder)
        {
            if (feeder is null)
            {
                return null;
            }

            var result = m_CpdServices?.CpdDataProvider?.GetCalculationResult(feeder);
            // The IEC report gets the whole service object, unlike the UL report below, which
            // receives only selected parts of it.
            var report = new PrintingInfoboxReport(feeder, result, m_CpdServices);
            return report.FlowDocumentRtfStr;
        }

        public string GetUlText(IFeederUl feeder)
        {
            if (feeder is null)
            {
                return null;
            }

            var settings = m_CpdServices?.CpdDataProvider?.InfeedHelperUl?.GetInfeedSettings(feeder);
            var result = m_CpdServices?.CpdDataProvider?.GetCalculationResult(feeder);
            var report = new PrintingInfoboxReportUl(feeder, result, m_CpdServices?.TextProvider,
                m_CpdServices?.DisclaimerService, settings);
            return report.FlowDocumentRtfStr;
        }
    }
}
