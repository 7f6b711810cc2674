/*
 * Reports an info for each plugged module that the compatibility checker finds only limitedly
 * usable with the device's multi-field interface module. The base rule finds that module and the
 * offenders. This class supplies the checker query and shapes the violations.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.Shared;
using DeviceExtensions = Cyravex.Business.SelectionTool.Model.Extensions.DeviceExtensions;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class MultiFieldLimitedUsableRule : MultiFieldUsableBaseRule
    {
        public MultiFieldLimitedUsableRule()
        {
            RuleType = "Info";
        }

        protected override void CreateViolations(Device device,
            IArticle multiFieldIm,
            List<IArticle> violatingArticles)
        {
            // Each offending article gets its own violation, which carries the interface module
            // and the article together with both Mlfbs. Three offenders give three violations for
            // the same device.
            foreach (IArticle violation in violatingArticles)
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    InvolvedObjects = new object[] { multiFieldIm, multiFieldIm.Mlfb, violation, violation.Mlfb },
                    Rule = this
                });
        }

        /// <summary>
        /// Uses the limited-usable query of the shared checker, where the sibling error rule uses
        /// the not-usable query.
        /// </summary>
        protected override IEnumerable<IArticle> ArticlesInViolation(IArticle multiFieldIm,
            IEnumerable<IArticle> pluggedArticles) =>
            CompatibilityChecker.GetArticlesMultiFieldLimitedUsableWith(multiFieldIm, pluggedArticles);
    }
}
