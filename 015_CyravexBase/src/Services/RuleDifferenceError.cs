/*
 * Plain record pairing a version with an error message.
 */
namespace Cyravex.Base.Services
{
    public class RuleDifferenceError
    {
        public string? Version { get; set; }
        public string? Message { get; set; }
    }
}
