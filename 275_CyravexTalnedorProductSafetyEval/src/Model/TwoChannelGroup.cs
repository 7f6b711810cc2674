using System;
using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

/// <summary>
/// A group built from two channels, each holding its own groups, with shared CCF and per-channel DC
/// settings.
/// </summary>
public class TwoChannelGroup : GroupBase
{
    private Root _root;
    private ISafetyValuesService _service;

    public TwoChannelGroup()
    {
        BottomChannel = new Channel();
        TopChannel = new Channel();
    }

    /// <summary>
    /// Architectural constraints analysis setting
    /// </summary>
    public ArchitecturalConstraints? ArchitecturalConstraints { get; set; }

    /// <summary>
    /// The bottom channel of the group.
    /// </summary>
    public Channel BottomChannel { get; private set; }

    /// <summary>
    /// The architectural category of the group according to EN ISO 13849-1 or IEC 61508.
    /// </summary>
    public ArchitectureIso Category { get; set; }

    /// <summary>
    /// The CCF Factor settings with estimation
    /// </summary>
    public CcfFactorEstimationSettings? CcfFactorEstimationSettings { get; set; }

    /// <summary>
    /// The common cause failure factors.
    /// </summary>
    public CcfFactors CcfFactors { get; set; }

    /// <summary>
    /// The common cause failure points.
    /// </summary>
    public CcfPoints CcfPoints { get; set; }

    /// <summary>
    /// The CCF Points settings with estimation
    /// </summary>
    public CcfPointsEstimationSettings? CcfPointsEstimationSettings { get; set; }

    /// <summary>
    /// Description of the group.
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// Retrieves safety values from the services.
    /// </summary>
    public override ISafetyValuesBase GetSafetyValues()
    {
        // Returns null until SetContext has supplied a service.
        var result = _service?.GetSafetyValues(this);
        return result;
    }

    /// <summary>
    /// The top channel of the group.
    /// </summary>
    public Channel TopChannel { get; private init; }

    /// <summary>
    /// The diagnostic coverage value of the first channel according to EN ISO 13849-1. Between 0 and 99.
    /// </summary>
    public int Dc1 { get; set; }

    /// <summary>
    /// The diagnostic coverage value of the second channel according to EN ISO 13849-1. Between 0 and 99.
    /// </summary>
    public int Dc2 { get; set; }

    /// <summary>
    /// The diagnostic coverage estimation settings
    /// </summary>
    public DcEstimationSettings? Dc1EstimationSettings { get; set; }

    /// <summary>
    /// The diagnostic coverage estimation settings
    /// </summary>
    public DcEstimationSettings? Dc2EstimationSettings { get; set; }

    /// <inheritdoc/>
    public override void Accept(IModelBaseVisitor visitor)
    {
        visitor.Visit(this);
    }

    public override void Accept(IGroupBaseVisitor visitor)
    {
        visitor.Visit(this);
    }

    public override GroupBase Clone()
    {
        // Gives the copy a new id; channels and estimation settings are cloned, while CcfFactors,
        // CcfPoints and ArchitecturalConstraints are assigned as they are.
        var newTwoChannelGroup = new TwoChannelGroup
        {
            Name = Name,
            Id = Guid.NewGuid(),
            SubsystemType = SubsystemType,
            ArchitecturalConstraints = ArchitecturalConstraints,
            TopChannel = TopChannel.Clone(),
            BottomChannel = BottomChannel.Clone(),
            Category = Category,
            Description = Description,
            CcfFactors = CcfFactors,
        };
        newTwoChannelGroup.CcfFactorEstimationSettings = CcfFactorEstimationSettings?.Clone();
        newTwoChannelGroup.CcfPoints = CcfPoints;
        newTwoChannelGroup.CcfPointsEstimationSettings = CcfPointsEstimationSettings?.Clone();
        newTwoChannelGroup.Dc1 = Dc1;
        newTwoChannelGroup.Dc1EstimationSettings = Dc1EstimationSettings?.Clone();
        newTwoChannelGroup.Dc2 = Dc2;
        newTwoChannelGroup.Dc2EstimationSettings = Dc2EstimationSettings?.Clone();
        // The copy shares the original's root and service, so it can calculate without another
        // SetContext call.
        newTwoChannelGroup.SetContext(_root, _service);

        return newTwoChannelGroup;
    }

    /// <summary>
    /// Determines whether the group contains the Group in any channel.
    /// </summary>
    public bool ContainsGroup(Func<Group, bool> comparisonFunc)
    {
        // Looks only at the direct groups of both channels.
        var allGroups = TopChannel.Groups.Concat(BottomChannel.Groups);
        return allGroups.Any(comparisonFunc);
    }

    /// <summary>
    /// Determines whether the group has a safety level.
    /// </summary>
    public bool HasSafetyLevel()
    {
        // Any failure while computing values is treated as having no safety level.
        try
        {
            ISafetyValuesBase safetyValues = GetSafetyValues();
            if (safetyValues is null)
            {
                return false;
            }

            // Values that exist but carry Pfhd.None still count as no level.
            return safetyValues.Pfhd != Pfhd.None;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Compares SIL against the requirement for IEC 62061 and PL for every other standard; false
    /// when no level exists or evaluation throws.
    /// </summary>
    public bool HasRequiredLevel(SafetyStandard standard, Function function)
    {
        try
        {
            if (!HasSafetyLevel())
            {
                return false;
            }

            // Values are fetched again after HasSafetyLevel, so they are computed twice.
            ISafetyValuesBase safetyValues = GetSafetyValues();
            return standard == SafetyStandard.Iec62061
                    ? safetyValues.Sil >= function.RequiredSafetyIntegrityLevel
                    : safetyValues.Pl >= function.RequiredPerformanceLevel;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Passes the context down to both channels so nested groups can calculate too.
    /// </summary>
    public override void SetContext(Root root, ISafetyValuesService service)
    {
        _root = root;
        _service = service;
        TopChannel.SetContext(root, service);
        BottomChannel.SetContext(root, service);
    }
}
