/*
 * Internal keys for converter base-type properties; OrderNumberBasetype is stored as
 * OrdNmb_Basetype, and all three values carry the _Basetype suffix.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2022_12VersionObjects
{
    internal static class ConverterGraphPropertyNames
    {
        public const string DataIdBasetype = "DataId_Basetype";
        public const string OrderNumberBasetype = "OrdNmb_Basetype";
        public const string SeriesIdBasetype = "Series_Basetype";
    }
}
