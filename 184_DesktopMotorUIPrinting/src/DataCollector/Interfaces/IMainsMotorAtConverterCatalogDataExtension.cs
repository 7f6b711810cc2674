using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;

namespace Desktop.Motor.UI.Printing.DataCollector.Interfaces
{
    /// <summary>
    /// This inherits IDataInitialize, as ICatalogData and IDimensioningData do, so it goes through
    /// the same initialize step as the other collectors.
    /// </summary>
    public interface IMainsMotorAtConverterCatalogDataExtension : IDataInitialize
    {
        /// <summary>Collects the motor data for Sinamics LD Converter.</summary>
        /// <returns></returns>
        DataRowList<MainsMotorAtConverterCatalogDataExtensionRow> CollectMainsMotorAtConverterCatalogData();
    }
}
