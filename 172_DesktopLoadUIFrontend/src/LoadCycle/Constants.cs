/*
 * Holds file-extension and file-filter strings for XML and CSV files, each filter built from the
 * shared extension constants.
 */
namespace Desktop.Load.UI.Frontend.LoadCycle;

public static class Constants
{
    public const string DefaultExtension = "*.xml;*.csv";
    /// <summary>
    /// Expands to "Xml and Csv|*.xml;*.csv"; const concatenation works even though the extension
    /// constants are declared further down.
    /// </summary>
    public const string DefaultFilter = "Xml and Csv|*" + XmlExtension + ";*" + CsvExtension;
    public const string XmlExtension = ".xml";
    public const string XmlFilter = "Xml files|*" + Constants.XmlExtension;
    public const string CsvExtension = ".csv";
    public const string CsvFilter = "Csv files|*" + Constants.CsvExtension;
}
