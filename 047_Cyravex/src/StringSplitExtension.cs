// Written from its callers (025 XamlRenderer, 269 PlantConfiguratorRepairer and PinAssignmentHelper): splits a text at
// each occurrence of a separator; string.Join with the same separator puts it back together.
namespace Cyravex
{
    public static class StringSplitExtension
    {
        public static string[] SplitOnSeperator(this string value, string separator)
        {
            return value.Split(separator, StringSplitOptions.None);
        }
    }
}
