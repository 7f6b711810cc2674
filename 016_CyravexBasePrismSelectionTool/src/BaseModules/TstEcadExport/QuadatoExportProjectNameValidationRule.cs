// QuadatoExportProjectNameValidationRule: checks the project name of a cloud ECAD export (written from ExportPopupViewModel).
using System.Globalization;
using System.IO;
using System.Windows.Controls;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport
{
    /// <summary>
    /// A project name must not be empty and must be usable as a file name, since the export is saved and delivered under it.
    /// </summary>
    public class QuadatoExportProjectNameValidationRule : ValidationRule
    {
        private readonly ITextProvider<string> _textProvider;

        public QuadatoExportProjectNameValidationRule(ITextProvider<string> textProvider)
        {
            _textProvider = textProvider;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var projectName = value as string;
            if (string.IsNullOrWhiteSpace(projectName))
            {
                return new ValidationResult(false, _textProvider.GetText("TstEcadExport.ExportPopup.ProjectName.Empty"));
            }

            if (projectName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                return new ValidationResult(false, _textProvider.GetText("TstEcadExport.ExportPopup.ProjectName.InvalidCharacters"));
            }

            return ValidationResult.ValidResult;
        }
    }
}
