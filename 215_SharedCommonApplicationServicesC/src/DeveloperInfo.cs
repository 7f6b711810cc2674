/*
 * Pairs a description with a value; the debugger shows both together.
 */
namespace Shared.Common.ApplicationServices.Commons
{
    [System.Diagnostics.DebuggerDisplay("{Description}: {Value}")]
    public struct DeveloperInfo
    {
        public string Description { get; set; }

        public string Value { get; set; }
    }
}
