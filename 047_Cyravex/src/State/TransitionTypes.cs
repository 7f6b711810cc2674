/*
 * String constants naming kinds of transition, each value spelled exactly as its field name.
 */
namespace Cyravex.State
{
    /// <summary>
    /// A struct with only const fields, so each name is read as TransitionTypes.Name without
    /// creating an instance.
    /// </summary>
    public struct TransitionTypes
    {
        public const string ActionNullTransition = "ActionNullTransition";
        public const string ActionTransition = "ActionTransition";
        public const string ActiveTransition = "ActiveTransition";
        public const string InputKeyValuesState = "InputKeyValuesState";
        public const string KeyValuesTransition = "KeyValuesTransition";
        public const string MessageTransition = "MessageTransition";
        public const string NullTransition = "NullTransition";
        public const string TriggerInputKeyValuesState = "TriggerInputKeyValuesState";
        public const string TriggerTransition = "TriggerTransition";
        public const string ValuesTransition = "ValuesTransition";
    }
}
