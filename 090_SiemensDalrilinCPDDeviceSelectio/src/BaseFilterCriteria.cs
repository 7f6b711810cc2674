/*
 * Describes one device-selection filter condition. It names the value to read from a device,
 * through a data descriptor, a delegate or both, and how to compare it. It holds either a list of
 * compare values or a custom filter delegate with its own values. The first constructor validates
 * its inputs and sets defaults. Every other constructor chains into it and then fills either
 * CompareValues or the CustomValues and DoCustomFilter pair.
 */
using Siemens.Dalrilin.PmdDataLib.Common;
using System.Diagnostics;

namespace Siemens.Dalrilin.CPD.DeviceSelection;

/// <summary>
/// The debugger view joins the compare values through GetCompareValuesList.
/// </summary>
[DebuggerDisplay("{PmdDescr.Key} || {CompareCondition} || {GetCompareValuesList()}")]
public class BaseFilterCriteria : IFilterCriteria
{
    public PmdDescr PmdDescr { get; set; }
    /// <summary>
    /// Starts as an empty list; the property has no setter, but callers can add alternative
    /// descriptors to it.
    /// </summary>
    public IList<PmdDescr> AlternativePmdDescrs { get; }
    public bool UseAlternativesOnEmpty { get; set; }
    public bool UseAlternativesOnNoData { get; set; }
    public GetDeviceValueDelegate GetDeviceValue { get; set; }
    public PmdCompareCondition CompareCondition { get; set; }
    public IList<PmdValue> CompareValues { get; set; }
    public DoCustomFilterDelegate DoCustomFilter { get; set; }
    public IList<object> CustomValues { get; }

    /// <summary>
    /// All other constructors chain to this one. At least one value source is required, and both
    /// may be given. CompareValues is not assigned here, so it stays null unless a chaining
    /// constructor sets it.
    /// </summary>
    public BaseFilterCriteria(PmdDescr pmdDescr, GetDeviceValueDelegate getDeviceValue, PmdCompareCondition compareCondition)
    {
        if (pmdDescr == null && getDeviceValue == null) { throw new ArgumentException("one of getDeviceValue or pmdDescr must be set"); }

        PmdDescr = pmdDescr;
        GetDeviceValue = getDeviceValue;
        AlternativePmdDescrs = new List<PmdDescr>();
        UseAlternativesOnEmpty = false;
        UseAlternativesOnNoData = false;
        CompareCondition = compareCondition;
        DoCustomFilter = null;
        CustomValues = null;
    }

    /// <summary>
    /// The descriptor is looked up by product group and name; if the lookup yields null, the check
    /// in the base constructor throws, because no delegate is passed either.
    /// </summary>
    public BaseFilterCriteria(PmdProductGroup productGroup, PmdName pmdName, PmdCompareCondition compareCondition, PmdValue compareValue)
        : this(PmdProducts.GetPmdDescr(productGroup, pmdName), null, compareCondition)
    {
        CompareValues = new List<PmdValue>() { compareValue };
    }

    public BaseFilterCriteria(PmdDescr pmdDescr, PmdCompareCondition compareCondition, PmdValue compareValue)
        : this(pmdDescr, null, compareCondition)
    {
        CompareValues = new List<PmdValue>() { compareValue };
    }

    public BaseFilterCriteria(GetDeviceValueDelegate getDeviceValue, PmdCompareCondition compareCondition, PmdValue compareValue)
        : this(null, getDeviceValue, compareCondition)
    {
        CompareValues = new List<PmdValue>() { compareValue };
    }

    public BaseFilterCriteria(PmdDescr pmdDescr, PmdCompareCondition compareCondition, IList<PmdValue> compareValues)
        : this(pmdDescr, null, compareCondition)
    {
        CompareValues = compareValues;
    }

    /// <summary>
    /// The custom-filter constructors leave CompareValues null and store the delegate and its
    /// values instead.
    /// </summary>
    public BaseFilterCriteria(PmdDescr pmdDescr, PmdCompareCondition compareCondition, IList<object> customValues, DoCustomFilterDelegate doCustomFilter)
        : this(pmdDescr, null, compareCondition)
    {
        CustomValues = customValues;
        DoCustomFilter = doCustomFilter;
    }

    public BaseFilterCriteria(GetDeviceValueDelegate getDeviceValue, PmdCompareCondition compareCondition, IList<object> customValues, DoCustomFilterDelegate doCustomFilter)
        : this(null, getDeviceValue, compareCondition)
    {
        CustomValues = customValues;
        DoCustomFilter = doCustomFilter;
    }

    /// <summary>
    /// Each enum becomes its own PmdValue, so two enum members give two entries. A null list gives
    /// an empty but non-null CompareValues.
    /// </summary>
    public BaseFilterCriteria(PmdDescr pmdDescr, PmdCompareCondition compareCondition, IList<Enum> compareValues)
        : this(pmdDescr, null, compareCondition)
    {
        CompareValues = new List<PmdValue>();
        if (compareValues != null)
        {
            foreach (var comVal in compareValues)
            {
                CompareValues.Add(new PmdValue(comVal));
            }
        }
    }

    /// <summary>
    /// Works like the enum overload: one PmdValue per int, and an empty list for null input.
    /// </summary>
    public BaseFilterCriteria(PmdDescr pmdDescr, PmdCompareCondition compareCondition, IList<int> compareValues)
        : this(pmdDescr, null, compareCondition)
    {
        CompareValues = new List<PmdValue>();
        if (compareValues != null)
        {
            foreach (var comVal in compareValues)
            {
                CompareValues.Add(new PmdValue(comVal));
            }
        }
    }

    /// <summary>
    /// Used only by the debugger display. Two values give "a, b", and a null or empty list gives an
    /// empty string.
    /// </summary>
    private string GetCompareValuesList()
    {
        if (CompareValues != null && CompareValues.Count > 0)
        {
            return string.Join(", ", CompareValues);
        }

        return string.Empty;
    }
}
