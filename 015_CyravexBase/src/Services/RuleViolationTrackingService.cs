/*
 * Reports each rule constraint violation to the statistics service as an issue-shown-in-history
 * event, describing it with English texts looked up from the violations information service and,
 * when the violation concerns a device, with that device's type id.
 */
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Collections;
using Cyravex.Rule;
using static Cyravex.Business.GlobalConstants;

namespace Cyravex.Base.Services
{
    public class RuleViolationTrackingService : IRuleViolationTrackingService
    {
        private readonly IStatisticsService _statisticsService;
        private readonly IRuleViolationsInformationService _violationsInformationService;

        /// <summary>
        /// Used both as the language passed with each record and as the culture for every looked-up
        /// text, so all tracked texts are in English.
        /// </summary>
        private const string LANGUAGE_CODE = "en";

        public RuleViolationTrackingService(IRuleViolationsInformationService violationsInformationService, IStatisticsService statisticsService)
        {
            _statisticsService = statisticsService;
            _violationsInformationService = violationsInformationService;
        }

        public void TrackViolations(IEnumerable<RuleConstraintViolation> violations)
        {
            // One event is recorded per violation, in sequence order; an empty sequence records
            // nothing.
            violations.ForEach(violation => _statisticsService.RecordAsync(
                StatisticsEventIds.ConfigWizardIssueShownInHistory,
                ConvertToStatisticEventData(violation),
                LANGUAGE_CODE));
        }

        private Dictionary<string, string> ConvertToStatisticEventData(RuleConstraintViolation rule)
        {
            var culture = new CultureInfo(LANGUAGE_CODE);

            var statisticEventData = new Dictionary<string, string>
            {
                { "RuleName", _violationsInformationService.GetRuleName(rule) },
                { "Title", _violationsInformationService.GetRuleDescriptionText(rule, culture) },
                { "Details", _violationsInformationService.GetRuleDetailsText(rule, culture) },
                { "Solution", _violationsInformationService.GetRuleSolutionText(rule, culture) }
            };

            // Only violations whose object is a Device get the extra DeviceTypeId entry; the other
            // four keys are present for every violation.
            if (rule.Object is Business.SelectionTool.Model.Device device)
            {
                statisticEventData.Add("DeviceTypeId", device.DeviceTypeId);
            }

            return statisticEventData;
        }
    }
}
