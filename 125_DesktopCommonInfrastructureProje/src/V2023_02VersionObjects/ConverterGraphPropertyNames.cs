/*
 * Repeats the three base-type keys of the V2022_12 converter names with identical values. It adds
 * four more, for ShortOptions, CoolingMethod, IpProtection and MainPhases, all suffixed _Basetype.
 * The class is internal.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_02VersionObjects
{
    internal static class ConverterGraphPropertyNames
    {
        public const string DataIdBasetype = "DataId_Basetype";
        public const string OrderNumberBasetype = "OrdNmb_Basetype";
        public const string SeriesIdBasetype = "Series_Basetype";
        public const string ShortOptionsBasetype = "ShortOptions_Basetype";
        public const string CoolingMethodBasetype = "CoolingMethod_Basetype";
        public const string IpProtectionBasetype = "IpProtection_Basetype";
        public const string MainPhasesBasetype = "MainPhases_Basetype";
    }
}
