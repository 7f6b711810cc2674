/*
 * Printing provider settings with one flag, IncludeAuthorProperties, which defaults to false.
 */
namespace Cyravex.Base.Printing
{
    public class ProviderConfiguration
    {
        public bool IncludeAuthorProperties { get; set; }
    }
}
