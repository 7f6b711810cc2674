/*
 * Immutable result of one report build, pairing the filled report object with its content name,
 * the accessors it was built from and the template path. Content is stored as the given report
 * object but exposed only as object.
 */
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;

using Cyravex.Plugin;

using System.Collections.Generic;
namespace Desktop.Common.Infrastructure.PrintingModule
{
    public sealed class PrintReportResult : IReportResult
    {
        public PrintReportResult(IReportObject content, string contentName, IEnumerable<IReadOnlyAccessor> sources, string templatePath)
        {
            Content = content;
            ContentName = contentName;
            Sources = sources;
            TemplatePath = templatePath;
        }
        public object Content { get; }
        public string ContentName { get; }
        public IEnumerable<IReadOnlyAccessor> Sources { get; }
        public string TemplatePath { get; }
    }
}
