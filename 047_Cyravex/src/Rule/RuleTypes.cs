namespace Cyravex.Rule
{
    /// <summary>
    /// The values of <see cref="Rule.RuleType"/> that callers compare against ("Error", "Warning", "Info", "Auto").
    /// </summary>
    public static class RuleTypes
    {
        public const string Error = "Error";
        public const string Warning = "Warning";
        public const string Info = "Info";
        public const string Auto = "Auto";
    }
}
