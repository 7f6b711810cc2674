/*
 * Finds the SIDOOR product matrix CSV under the configured data folder and builds a validator from
 * it on the first CreateValidator call. That instance is cached and returned by every later call
 * on the same factory.
 */
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.ServiceLocation;
using Cyravex.Business.Configuration;
using System.IO;

namespace Cyravex.Talnedor.Product.Sidoor.Core.ConfigurationValidation
{
    public class SidoorValidatorFactory : ISidoorValidatorFactory
    {
        private ISidoorValidator SidoorValidator { get; set; }

        private string BuildProductMatrixCsvPath()
        {
            var assemblyService = ServiceLocator.Current.GetInstance<IAppAssemblyService>();
            var configuration = ServiceLocator.Current.GetInstance<IConfiguration>();
            var rootFolder = Path.Combine(assemblyService.AssemblyDirectory, configuration.DataFolderPath);
            var folderWithTheProductMatrixCsvFile = Path.Combine(rootFolder, "SIDOOR");
            // Takes the first file matching SIDOOR_Produktmatrix*.csv; First throws
            // InvalidOperationException if no file matches, and GetFiles throws if the folder is
            // missing.
            var fileName = Directory.GetFiles(folderWithTheProductMatrixCsvFile, "SIDOOR_Produktmatrix*.csv").First();
            return Path.Combine(folderWithTheProductMatrixCsvFile, fileName);
        }

        public ISidoorValidator CreateValidator()
        {
            return SidoorValidator ??
                (SidoorValidator = Validator.CreateFromCsv(BuildProductMatrixCsvPath()));
        }
    }
}
