/*
 * Supplies the schema that XML load cycle imports are validated against, read from an XSD embedded
 * in this assembly, to the shared XsdValidator base.
 */
using System.IO;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.Load.Infrastructure.LoadCycleImportValidator {
    public class LoadCycleImportValidator : XsdValidator {
        /// <summary>
        /// The nameof parts build the resource name
        /// "Desktop.Load.Infrastructure.LoadCycleImportValidator.LoadCycleImport.xsd", so renaming
        /// any of these namespace parts or the class changes the name looked up.
        /// </summary>
        protected override Stream GetSchemaStream()
            => typeof(LoadCycleImportValidator).Assembly.GetManifestResourceStream($"{nameof(Desktop)}.{nameof(Load)}.{nameof(Infrastructure)}.{nameof(LoadCycleImportValidator)}.LoadCycleImport.xsd");
       
    }
}
