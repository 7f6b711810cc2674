/*
 * Groups MIME type strings by top-level type, so callers write MimeTypes.Application.Json or
 * MimeTypes.Text.Html. The nested structs only serve as namespaces for the constants.
 */
namespace Cyravex.Net
{
    public struct MimeTypes
    {
        public struct Application
        {
            public const string Json = "application/json";
            public const string Xjson = "application/x-json";
            public const string Xml = "application/xml";
            public const string Pdf = "application/pdf";
            /// <summary>
            /// Media type of Office Open XML spreadsheets, that is .xlsx workbooks.
            /// </summary>
            public const string Excel = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            public const string Gzip = "application/x-gzip";
        }

        public struct Text
        {
            public const string Css = "text/css";
            public const string Html = "text/html";
            public const string Javascript = "text/javascript";
            public const string Plain = "text/plain";
        }
    }
}
