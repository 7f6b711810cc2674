/*
 * Motor keys and one fixed value; OrderNumberBasetype uses the same OrdNmb_Basetype text as the
 * converter keys.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_08VersionObjects
{
    public static class MotorGraphNames
    {
        public const string CoolingMethodLinear = "CoolingMethodLinear";
        public const string DataIdOrderNumberBaseType = "DataIdOrderNumberBaseType";
        public const string OrderNumberBasetype = "OrdNmb_Basetype";
        public const string ContainerType4Motor = "Motor";
        public const string IsPrimaryArticle = "isPrimaryArticle";
        /// <summary>
        /// Held as the string 1, so it compares as text, not as a bool or a number.
        /// </summary>
        public const string IsPrimaryArticleTrue = "1";
    }
}
