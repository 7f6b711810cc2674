/*
 * Base input arguments for filter tests. It holds the rated current and produces its CSV value,
 * its CSV header and a text form. Derived types extend each of these by calling the base first, so
 * the base columns always come first.
 */
using Siemens.Dalrilin.CPD.Common;
using System.Globalization;
using System.Text;

namespace Siemens.Dalrilin.CPD.DeviceSelection;

public class BaseInputArgs
{
    public IList<ParameterName> EmptyArgs { get; set; }

    protected BaseInputArgs()
    {
    }

    public virtual StringBuilder GetCsv()
    {
        var valueAsCsv = new StringBuilder();
        // The invariant culture keeps the decimal point independent of the machine locale, so 12.5
        // is always written as 12.5.
        DeviceFilterUtilities.AddSeperatedItem(RatedCurrent.ToString(CultureInfo.InvariantCulture), ref valueAsCsv);
        return valueAsCsv;
    }

    public virtual StringBuilder GetCsvHeader()
    {
        var headerAsCsv = new StringBuilder();
        DeviceFilterUtilities.AddSeperatedItem("Rated current (input)", ref headerAsCsv);
        return headerAsCsv;
    }

    public override string ToString()
    {
        return ", In=" + RatedCurrent;
    }

    public double RatedCurrent { get; set; }
}
