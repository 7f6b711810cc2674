namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Views
{
    /// <summary>
    /// Available kinds of severities.
    /// </summary>
    public enum RuleIconType
    {
        /// <summary>
        /// Doesn't show any icon.
        /// </summary>
        None,

        /// <summary>
        /// Shows icon for non-critical information.
        /// </summary>
        Ok = Unknown + 1,

        /// <summary>
        /// Shows icon for success.
        /// </summary>
        Success = 1,

        /// <summary>
        /// Shows icon for information.
        /// </summary>
        Info,

        /// <summary>
        /// Shows icon for warnings.
        /// </summary>
        Warning,

        /// <summary>
        /// Shows icon for errors.
        /// </summary>
        Error,

        /// <summary>
        /// Shows icon used for starting the calculation.
        /// </summary>
        Busy,

        /// <summary>
        /// An Error occurred while calculating
        /// </summary>
        CalculationError,

        /// <summary>
        /// Shows icon for inconsistency.
        /// </summary>
        Inconclusive,

        /// <summary>
        /// Shows general icon.
        /// </summary>
        Unknown
    }
}
