/*
 * Gathers fixed file names as constants under FileNames: three JSON files and one TIA project
 * file.
 */
namespace Cyravex.Business.SelectionTool.TstEcad
{
    public static class Constants
    {
        public struct FileNames
        {
            public const string ProductProperties = "productProperties.json";
            public const string GeneralRequestInformation = "generalRequestInformation.json";
            public const string Translations = "translations.json";
            public const string TiaProject = "project.tia";
        }
    }
}
