using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;

/// <summary>
/// Data model for editing the attributes of a <see cref="Function"/>
/// </summary>
public class EditFunctionModel
{
    private readonly Root _root;

    /// <summary>
    /// Creates a new instance of <see cref="EditFunctionModel"/>
    /// </summary>
    /// <param name="function">The corresponding <see cref="Function"/></param>
    /// <param name="root">The <see cref="Root"/> where the <see cref="Function"/> belongs to</param>
    public EditFunctionModel(Function function, Root root)
    {
        Function = function;
        _root = root;
        // Both lists are built once per model, so the properties never re-enumerate the enum.
        PerformanceLevels = DefaultValues.GetPerformanceLevels().ToList();
        SafetyIntegrityLevels = DefaultValues.GetSafetyIntegrityLevels().ToList();
    }

    /// <summary>
    /// Gets the parent <see cref="Area"/>
    /// </summary>
    public Area Area => GetArea();

    /// <summary>
    /// Gets a list of all <see cref="Area"/> which have the same safety standard
    /// </summary>
    public IEnumerable<Area> Areas =>
        _root.Areas.Where(a => a.Standard == Standard);

    /// <summary>
    /// Gets or sets the description
    /// </summary>
    public string Description
    {
        get => Function.Description;
        set
        {
            // An equal string is not written back, so Function only sees real changes.
            if (Function.Description == value)
            {
                return;
            }

            Function.Description = value;
        }
    }

    /// <summary>
    /// Gets the <see cref="Function"/> with it containing data
    /// </summary>
    public Function Function { get; }

    /// <summary>
    /// Gets or sets the name
    /// </summary>
    public string Name
    {
        get => Function.Name;
        set
        {
            if (Function.Name == value)
            {
                return;
            }

            Function.Name = value;
        }
    }

    /// <summary>
    /// Gets a list of supported <see cref="PerformanceLevel"/> 
    /// </summary>
    public IEnumerable<PerformanceLevel> PerformanceLevels { get; }

    /// <summary>
    /// Gets a list of supported <see cref="SafetyIntegrityLevel"/> 
    /// </summary>
    public IEnumerable<SafetyIntegrityLevel> SafetyIntegrityLevels { get; }
    
    /// <summary>
    /// Gets the safety standard from the parent <see cref="Area"/>
    /// </summary>
    public SafetyStandard Standard => GetArea()?.Standard ?? SafetyStandard.None;

    /// <summary>
    /// Gets a value indicating whether <see cref="PerformanceLevel"/> is used
    /// </summary>
    public bool UsePerformanceLevels => Standard == SafetyStandard.Iso138491;

    /// <summary>
    /// Gets a value indicating whether <see cref="SafetyIntegrityLevel"/> is used
    /// </summary>
    public bool UseSafetyIntegrityLevels => Standard == SafetyStandard.Iec62061;

    /// <summary>
    /// This runs a linear search over all areas on every read of Area, Standard, Areas and the Use
    /// flags.
    /// </summary>
    private Area GetArea()
    {
        // Null when no area holds the function. Standard then becomes None, both Use flags are
        // false, and Areas lists only areas whose standard is None.
        return _root.Areas.FirstOrDefault(a => a.Functions.Contains(Function));
    }
}
