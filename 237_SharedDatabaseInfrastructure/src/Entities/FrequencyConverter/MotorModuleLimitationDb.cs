/*
 * Records, per order number and short options, a function module and a terminal module type that
 * are not supported; either may be null.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter
{
    public class MotorModuleLimitationDb : IAutoGenerateId
    {
        public int Id { get; set; }
        public string OrderNumber { get; set; } = null!;
        public string? ShortOptions { get; set; }
        public FunctionModuleDb? NonSupportedFunctionModule { get; set; }
        public TerminalModuleTypeDb? NonSupportedTerminalModule { get; set; }
    }
}
