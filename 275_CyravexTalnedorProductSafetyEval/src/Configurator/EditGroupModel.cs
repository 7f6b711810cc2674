using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;

/// <summary>
/// Data model for editing the attributes of a <see cref="Group"/>
/// </summary>
public class EditGroupModel : EditGroupBaseModel<Group>
{
    /// <summary>
    /// Creates a new instance of <see cref="EditGroupModel"/>
    /// </summary>
    /// <param name="vdmaCollection">The <see cref="IVdmaCollection"/></param>
    /// <param name="root">The <see cref="Root"/> model which contains the <see cref="group"/></param>
    /// <param name="group">The corresponding <see cref="Group"/></param>
    public EditGroupModel(IVdmaCollection vdmaCollection, Root root, Group group) : base(root, group)
    {
        // "as" gives null for any other ISafetyValuesBase, which sends the constructor to the
        // use-case branch.
        var safetyValues = group.GetSafetyValues() as SafetyValues;
        // The group's own use case wins; the built-in lookup is only a fallback. If both are null,
        // the product and hierarchy fields stay null.
        var useCase = group.UseCase ?? vdmaCollection.BuiltIn.GetUseCase(group);
        Name = group.Name;
        if (useCase != null)
        {
            ProductGroup = useCase.GroupKey;
            ProductName = useCase.NameKey;
            // Hierarchy names are matched exactly and case-sensitively. The first match wins, and
            // a missing level stays null.
            Hierarchy1 = useCase.Constraints.FirstOrDefault(c => c.Hierarchy == "Hierarchy1")?.Key;
            Hierarchy2 = useCase.Constraints.FirstOrDefault(c => c.Hierarchy == "Hierarchy2")?.Key;
            Hierarchy3 = useCase.Constraints.FirstOrDefault(c => c.Hierarchy == "Hierarchy3")?.Key;
            Hierarchy4 = useCase.Constraints.FirstOrDefault(c => c.Hierarchy == "Hierarchy4")?.Key;
            Hierarchy5 = useCase.Constraints.FirstOrDefault(c => c.Hierarchy == "Hierarchy5")?.Key;
            // Mlfb writes through to the group, so opening the model overwrites the group's part
            // number. ReadDeviceData below may overwrite it again with the order number.
            Mlfb = useCase.PartNumber;
        }

        // Only one source is read. Stored safety values take precedence over the use case's device
        // parameters.
        if (safetyValues != null)
        {
            ReadDeviceData(safetyValues);
            ReadSilCl(safetyValues);
        }
        else if (useCase?.DeviceType1Parameters != null)
        {
            ReadDeviceData(useCase);
            // Without stored values, the claim limit equals Sil, which ReadDeviceData took from
            // DeviceType1Parameters.SilCl.
            SilCl = Sil;
        }
    }


    /// <summary>
    /// Gets or sets the description
    /// </summary>
    public string Description
    {
        get => GroupBase.Description;
        set
        {
            // An equal string is not written back to the group.
            if (GroupBase.Description == value)
            {
                return;
            }

            GroupBase.Description = value;
        }
    }

    /// <summary>
    /// Gets the second level in the product hierarchy.
    /// </summary>
    public string Hierarchy1 { get; }

    /// <summary>
    /// Gets the third level in the product hierarchy.
    /// </summary>
    public string Hierarchy2 { get; }

    /// <summary>
    /// Gets the fourth level in the product hierarchy.
    /// </summary>
    public string Hierarchy3 { get; }

    /// <summary>
    /// Gets the fifth level in the product hierarchy.
    /// </summary>
    public string Hierarchy4 { get; }

    /// <summary>
    /// Gets the lowest level in the product hierarchy.
    /// </summary>
    public string Hierarchy5 { get; }

    /// <summary>
    /// Gets or sets a value indicating which product is used at this stage for calculation
    /// </summary>
    public string Mlfb
    {
        // There is no local copy; reads and writes go straight to the group.
        get => GroupBase.Mlfb;
        set => GroupBase.Mlfb = value;
    }

    /// <summary>
    /// Gets or sets the name
    /// </summary>
    public string Name
    {
        get => GroupBase.Name;
        set => GroupBase.Name = value;
    }

    /// <summary>
    /// Gets the hardware-failure-measure
    /// </summary>
    public Pfhd Pfhd { get; private set; }

    /// <summary>
    /// Gets the performance level
    /// </summary>
    public PerformanceLevel Pl { get; private set; }

    /// <summary>
    /// Gets the product group
    /// </summary>
    public string ProductGroup { get; }

    /// <summary>
    /// Gets the product name
    /// </summary>
    public string ProductName { get; }

    /// <summary>
    /// Gets the safety integrity level
    /// </summary>
    public SafetyIntegrityLevel Sil { get; private set; }

    /// <summary>
    /// Gets the safety integrity level claim limit
    /// </summary>
    public SafetyIntegrityLevel SilCl { get; private set; }

    /// <summary>
    /// Gets the service life
    /// </summary>
    public double TmT1 { get; private set; }

    /// <summary>
    /// Gets a value indicating whether <see cref="Pl"/> is used
    /// </summary>
    public bool UsePerformanceLevels => Standard == SafetyStandard.Iso138491;

    /// <summary>
    /// Gets a value indicating whether <see cref="SilCl"/> is used
    /// </summary>
    public bool UseSafetyIntegrityLevels => Standard == SafetyStandard.Iec62061;

    private void ReadDeviceData(UseCase useCase)
    {
        // Sil is filled from the parameters' claim limit; they have no separate SIL value.
        Sil = useCase.DeviceType1Parameters.SilCl;
        Pl = useCase.DeviceType1Parameters.PL;
        Pfhd = useCase.DeviceType1Parameters.Pfhd;
        TmT1 = useCase.DeviceType1Parameters.TmT1;
    }

    private void ReadDeviceData(SafetyValues safetyValues)
    {
        if (safetyValues == null)
        {
            return;
        }

        Sil = safetyValues.Sil;
        Pl = safetyValues.Pl;
        Pfhd = safetyValues.Pfhd;
        TmT1 = safetyValues.T1;
        // This writes through to the group and replaces any part number set from the use case.
        Mlfb = safetyValues.OrderNumber;
    }

    private void ReadSilCl(ISafetyValuesBase safetyValues)
    {
        // Only concrete SafetyValues provide a claim limit. Otherwise SilCl keeps its previous
        // value.
        if (safetyValues is SafetyValues safetyValues1)
        {
            SilCl = safetyValues1.GetSilCl();
        }
    }
}
