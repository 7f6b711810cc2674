/*
 * Supplies the mains-motor-at-converter catalog extension with no rows, and its initialize and
 * deinitialize calls do nothing.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;

namespace Desktop.Motor.UI.Printing.DataCollector;

public class EmptyMainsMotorAtConverterCatalogData :  IMainsMotorAtConverterCatalogDataExtension, IDataInitialize
{
    public void Initialize()
    {
    }

    public void Deinitialize()
    {
    }

    public DataRowList<MainsMotorAtConverterCatalogDataExtensionRow> CollectMainsMotorAtConverterCatalogData()
    {
        // Only the row list is set; unlike the other empty collectors no header text is assigned,
        // so the header keeps whatever default DataRowList gives it.
        return new DataRowList<MainsMotorAtConverterCatalogDataExtensionRow>() { DataRows = new List<MainsMotorAtConverterCatalogDataExtensionRow>() };
    }
}
