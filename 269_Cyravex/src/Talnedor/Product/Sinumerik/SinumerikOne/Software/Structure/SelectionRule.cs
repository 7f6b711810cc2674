/*
 * Describes which software articles are allowed, disabled and combinable for a given combination
 * of selected hardware kinds, and takes its default selection from the first allowed combination.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Software.Structure;

public class SelectionRule
{
    /// <summary>
    /// Lets the rule be created empty and filled through its setters afterwards.
    /// </summary>
    public SelectionRule()
    {
        
    }
    
    public SelectionRule(
        bool isPpu1740Selected,
        bool isNcuSelected,
        bool isIpcSelected,
        string[] allowedSelection, 
        string[] disabled,
        string[][] allowedCombinations)
    {
        IsPpu1740Selected = isPpu1740Selected;
        IsNcuSelected = isNcuSelected;
        IsIpcSelected = isIpcSelected;
        AllowedSelection = allowedSelection;
        Disabled = disabled;
        AllowedCombinations = allowedCombinations;
    }

    public bool IsIpcSelected { get; set; }
    public bool IsNcuSelected { get; set; }
    public bool IsPpu1740Selected { get; set; }
    public string[] AllowedSelection { get; set; }
    public string[] Disabled { get; set; }
    public string[][] AllowedCombinations { get; set; }

    /// <summary>
    /// Expects AllowedCombinations to hold at least one entry, and its first combination is used as
    /// the default.
    /// </summary>
    public string[] GetDefaultSelection()
    {
        return AllowedCombinations[0];
    }
}
