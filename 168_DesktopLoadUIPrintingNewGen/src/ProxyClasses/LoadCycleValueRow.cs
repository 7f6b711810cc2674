using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Load.UI.PrintingNewGen.ProxyClasses;

/// <summary>
/// A newly introduced <see cref="ParameterRow"/> to be able to set a color for the text in the printing section of 
/// the DOCX report if a warning occurred.
/// </summary>
public class LoadCycleValueRow : ParameterRow
{
    /// <summary>
    /// If a warning occurred, the values in this section are set to another color.
    /// </summary>
    public bool HasWarning { get; set; }

    /// <summary>
    /// Three-argument form for rows without a warning; it chains to the full constructor with
    /// hasWarning false, so HasWarning starts false.
    /// </summary>
    public LoadCycleValueRow(string name, string symbol, string value) : this(name, symbol, value, false)
    {
    }

    public LoadCycleValueRow(string name, string symbol, string value, bool hasWarning)
    {
        // Name, Symbol and Value are members inherited from ParameterRow.
        Name = name;
        Symbol = symbol;
        Value = value;
        HasWarning = hasWarning;
    }
}
