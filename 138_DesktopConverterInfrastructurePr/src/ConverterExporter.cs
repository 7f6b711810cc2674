/*
 * Exports the converter of one axis into project XML. It looks the axis up by id through the
 * project adapter, takes that axis's converter, and passes the converter's name and device order
 * number to the formatter, which appends the element to the given parent. A blank axis id, an
 * unknown axis or an axis without a converter each end the export silently with nothing written.
 */
using System.Linq;
using System.Xml;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.ProjectExport.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.ProjectExport
{
    public class ConverterExporter : IConverterExporter
    {
        public void Export(XmlElement xmlParent)
        {
            if (string.IsNullOrWhiteSpace(_axisId))
            {
                return;
            }

            var axis = _projectAdapter.GetAxis(_axisId);

            if (axis == null)
            {
                return;
            }

            var converter = axis.GetConverter();

            if (converter == null)
            {
                return;
            }

            // Only the first article of type PrimaryProduct (the device) supplies the order number; with no articles or
            // no device article an empty string is written, never null.
            var article = converter.GetArticles()?.FirstOrDefault(a => a.Type == ArticleType.PrimaryProduct)?.OrderNumberWithSeparators ?? string.Empty;
            var converterName = converter.Name;

            _formatter.FormatExport(converterName, article, xmlParent);
        }

        /// <summary>
        /// The axis id is fixed per instance, so each Export call writes at most one converter
        /// element.
        /// </summary>
        public ConverterExporter(IProject projectAdapter, string axisId, IConverterExportFormatter formatter)
        {
            _projectAdapter = projectAdapter;
            _axisId = axisId;
            _formatter = formatter;
        }

        private IProject _projectAdapter;
        private string _axisId;
        private IConverterExportFormatter _formatter;
    }
}
