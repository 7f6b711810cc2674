/*
 * Holds one report result as four values that are set once in the constructor and only read
 * afterwards.
 */
using Cyravex.Plugin;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Product.Reporting
{
    internal class CpdReportResult : IReportResult
    {
        public object Content { get; }
        public string ContentName { get; }

        /// <summary>
        /// Temporary property to data report.
        /// </summary>
        public IEnumerable<IReadOnlyAccessor> Sources { get;  }

        public string TemplatePath { get; }

        /// <summary>
        /// Stores the references as they are passed, without null checks, so a lazy sources
        /// sequence is only evaluated when a consumer reads it.
        /// </summary>
        internal CpdReportResult(object content, string contentName, IEnumerable<IReadOnlyAccessor> sources, string templatePath)
        {
            Content = content;
            ContentName = contentName;
            Sources = sources;
            TemplatePath = templatePath;
        }

    }
}
