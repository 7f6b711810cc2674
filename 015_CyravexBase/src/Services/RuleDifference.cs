/*
 * Plain record of a rule name with its version, device type and solution id.
 */
namespace Cyravex.Base.Services
{
    public class RuleDifference
    {
        public string? RuleName { get; set; }
        public string? Version { get; set; }
        public string? DeviceType { get; set; }
        public string? SolutionId { get; set; }
    }
}
