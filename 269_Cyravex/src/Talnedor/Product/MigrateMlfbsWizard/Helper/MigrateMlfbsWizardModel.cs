// The article-number migration wizard's model (missing from the tree, written from MigrateMlfbsWizardModule and the
// views): reads article numbers from a file, proposes each one's successor through the migration service and writes
// the list back, as a new file or into the source file.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.IO.Excel;
using Cyravex.SelectionTool.Platform.Data.XmlService;

namespace Cyravex.Talnedor.Product.MigrateMlfbsWizard.Helper
{
    public class MigrateMlfbsWizardModel
    {
        public const string SourceColumn = "Mlfb";
        public const string SuccessorColumn = "Successor";
        public const string InformationColumn = "MigrationInformation";

        private readonly IExcelFile _excelFile;
        private readonly IDeviceMigrationService _migrationService;

        public MigrateMlfbsWizardModel(ISolutionGraph solutionGraph, IProductService productService, ITextAppComponent textAppComponent,
                                       IProductApplicationService productApplicationService, ILocaleAppComponent localeAppComponent,
                                       IDialogService dialogService, IExcelFile excelFile, IDeviceMigrationService migrationService,
                                       IInfoWaitingPopUpService infoWaitingPopUpService, ICommercialService commercialService)
        {
            _excelFile = excelFile;
            _migrationService = migrationService;
        }

        public string SourceFilePath { get; private set; }

        public bool ResultAsNewFile { get; set; } = true;

        public IList<string> SourceMlfbs { get; } = new List<string>();

        public IList<KeyValuePair<string, MigrationTargetInfo>> Results { get; private set; } = new List<KeyValuePair<string, MigrationTargetInfo>>();

        private static FileType GetFileType(string path) =>
            string.Equals(Path.GetExtension(path), ".csv", StringComparison.OrdinalIgnoreCase) ? FileType.Csv : FileType.Excel;

        /// <summary>Reads the article numbers of the file's first column (empty cells skipped).</summary>
        public void ReadSourceFile(string path)
        {
            var result = _excelFile.ReadFile(new ReadExcelSettings(Formats.DataTable, GetFileType(path), path));
            if (result.Exception != null)
            {
                throw new MigrateMlfbsWizardException("The file could not be read: " + path, result.Exception);
            }

            SourceFilePath = path;
            SourceMlfbs.Clear();
            Results = new List<KeyValuePair<string, MigrationTargetInfo>>();
            foreach (DataRow row in result.ResultTable.Rows)
            {
                var mlfb = row[0]?.ToString().Trim();
                if (!string.IsNullOrEmpty(mlfb))
                {
                    SourceMlfbs.Add(mlfb);
                }
            }
        }

        /// <summary>Asks the migration service for each article's successor; the callback gets the results.</summary>
        public void Migrate(Action<IList<KeyValuePair<string, MigrationTargetInfo>>> callback)
        {
            _migrationService.GetMappingsForMultibleMlfb(SourceMlfbs.ToList(), results =>
            {
                Results = results;
                callback?.Invoke(results);
            });
        }

        /// <summary>The proposed successor: the selected (first) alternative's article numbers, empty where none is known.</summary>
        public static string GetSuccessor(MigrationTargetInfo info) =>
            info == null || !info.MigrationTargetAvailable ? string.Empty : string.Join(", ", info.MigrationTargetMlfbs.Mlfbs);

        public DataTable CreateResultTable()
        {
            var table = new DataTable(Path.GetFileNameWithoutExtension(SourceFilePath) ?? "Migration");
            table.Columns.Add(SourceColumn);
            table.Columns.Add(SuccessorColumn);
            table.Columns.Add(InformationColumn);
            foreach (var result in Results)
            {
                table.Rows.Add(result.Key, GetSuccessor(result.Value), result.Value?.MigrationInformation ?? string.Empty);
            }

            return table;
        }

        /// <summary>Writes the results to the target path: a new file, or the source file extended (<see cref="ResultAsNewFile" />).</summary>
        public void WriteResult(string targetPath, Action<bool> callback)
        {
            var path = ResultAsNewFile ? targetPath : SourceFilePath;
            var settings = new WriteExcelSettings(GetFileType(path), CreateResultTable())
            {
                TargetPath = path,
                AsNewExcel = ResultAsNewFile
            };
            _excelFile.WriteMigratedDataToFile(settings, callback);
        }
    }
}
