/*
 * Base for report providers: it selects printable sources by type id and builds results on a
 * worker task. Derived classes supply the type id, content name, template path and CreateResults.
 * Resolver stays null until Configure is called.
 */
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.PlugIn.Types;

using Cyravex.Plugin;

using Shared.Common.Infrastructure.Commons.InstanceProvider;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
namespace Desktop.Common.Infrastructure.PrintingModule
{
    public abstract class ReportProviderBase : ReportProvider
    {
        protected IInstanceProvider Resolver { get; private set; }
        public sealed override bool CanPrint(IEnumerable<IReadOnlyAccessor> sources)
        {
            return GetPrintables(sources).Any();
        }
        /// <summary>
        /// The default selection keeps devices whose type id string equals TypeId formatted by
        /// Guid.ToString, compared ordinally, so casing and format of the stored id must match
        /// exactly.
        /// </summary>
        public virtual IEnumerable<IReadOnlyAccessor> GetPrintables(IEnumerable<IReadOnlyAccessor> sources)
        {
            return sources.OfType<IReadOnlyDevice>().Where(d => d.DeviceType.DeviceTypeId == TypeId.ToString());
        }
        /// <summary>
        /// Task.Run moves CreateResults off the caller's thread. The token can only cancel the task
        /// before it starts, because CreateResults does not receive it.
        /// </summary>
        public sealed override async Task<IEnumerable<IReportResult>> GetPrintData(IEnumerable<IReadOnlyAccessor> sources, CultureInfo culture, CancellationToken token)
        {
            return await Task.Run(() => CreateResults(sources), token);
        }
        public override bool IsDefaultSelected(IEnumerable<IReadOnlyAccessor> sources)
        {
            return true;
        }
        public void Configure(IInstanceProvider resolver)
        {
            Resolver = resolver;
        }
        /// <summary>
        /// Replaces any extension with .dll and returns paths without an extension unchanged, so
        /// Reports/Axis.xaml becomes Reports/Axis.dll.
        /// </summary>
        public string BuildTemplatePath(string templatePath)
        {
            var tempPath = !Path.HasExtension(templatePath) ? templatePath : Path.ChangeExtension(templatePath, ".dll");
            return tempPath;
        }
        public abstract IEnumerable<IReportResult> CreateResults(IEnumerable<IReadOnlyAccessor> sources);
        protected abstract Guid TypeId { get; }
        public abstract string ContentName { get; }
        public abstract string TemplatePath { get; }
    }
}
