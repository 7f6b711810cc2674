/*
 * An immutable status message from a calculation, holding the text, its result type, the
 * calculation id, the source object and the module. Only code in this assembly can create one.
 */
namespace Cyravex.Plugin
{
    [PublicAPI]
    public class StatusMessage
    {
        internal StatusMessage(string message, CalculationResultType resultType, string calculationId, IReadOnlyAccessor source, ProgramModule module)
        {
            Message = message;
            ResultType = resultType;
            CalculationId = calculationId;
            Source = source;
            Module = module;
        }

        public string CalculationId { get; }

        public string Message { get; }

        public ProgramModule Module { get; }

        public CalculationResultType ResultType { get; }

        public IReadOnlyAccessor Source { get; }
    }
}
