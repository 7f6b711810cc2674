/*
 * String constants naming kinds of state, each value spelled exactly as its field name.
 */
namespace Cyravex.State
{
    public struct StateTypes
    {
        public const string FinalState = "FinalState";
        public const string InitialState = "InitialState";
        public const string KeyValuesState = "KeyValuesState";
        public const string State = "State";
        public const string ValuesState = "ValuesState";
    }
}
