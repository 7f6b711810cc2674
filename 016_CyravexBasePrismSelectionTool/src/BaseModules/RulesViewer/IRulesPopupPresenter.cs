/*
 * Declares the rules popup presenter, which refreshes the rule violations shown for an
 * identifiable, optionally narrowed to one module. The file also holds the icon and text
 * visualization modes and the text ids for rule types.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

using Cyravex.Rule;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer
{
    public enum VisualizationMode
    {
        OnlyIcon,
        IconWithText,
        IconWithTextTile,
    }

    public interface IRulesPopupPresenter : IDisposable
    {
        bool ShowRuleViolationsInDialog { get; set; }

        void RefreshViolations(Identifiable identifiable, IEnumerable<RuleConstraintViolation> ruleConstraintViolations);
        void RefreshViolations(Identifiable identifiable, Identifiable module, IEnumerable<RuleConstraintViolation> ruleConstraintViolations);
    }

    /// <summary>
    /// Rule type text ids, with acknowledgement and no-warning entries besides error, info and
    /// warning.
    /// </summary>
    internal struct RuleTypeTextIds
    {
        public const string Error = "MDC.DO.Error";
        public const string Info = "MDC.DO.Info";
        public const string Warning = "MDC.DO.Warning";
        public const string Acknowledgement = "MDC.DO.Acknowledgement";
        public const string NoWarning = "MDC.DO.NoWarning";
    }
}
