using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Newtonsoft.Json;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;

/// <summary>
/// Data model for editing the attributes of a <see cref="TwoChannelGroup"/>
/// </summary>
public class EditTwoChannelModel : EditGroupBaseModel<TwoChannelGroup>
{
    /// <summary>
    /// Creates a new instance of <see cref="EditTwoChannelModel"/>
    /// </summary>
    /// <param name="root">The <see cref="Root"/> model which contains the <see cref="group"/></param>
    /// <param name="group">The corresponding <see cref="TwoChannelGroup"/></param>
    public EditTwoChannelModel(Root root, TwoChannelGroup group)
        : base(root, group)
    {
    }

    /// <summary>
    /// Gets the subsystem type
    /// </summary>
    public SubsystemType SubsystemType => GroupBase.SubsystemType;

    /// <summary>
    /// Gets the safety values of the two channel device
    /// </summary>
    [JsonIgnore]
    public SafetyValues SafetyValues => GroupBase.GetSafetyValues() as SafetyValues;

    /// <summary>
    /// Gets the safety values of the top channel
    /// </summary>
    [JsonIgnore]
    public SafetyValues TopSafetyValues => GroupBase.TopChannel?.GetSafetyValues() as SafetyValues;

    /// <summary>
    /// Gets the safety values of the bottom channel
    /// </summary>
    [JsonIgnore]
    public SafetyValues BottomSafetyValues => GroupBase.BottomChannel?.GetSafetyValues() as SafetyValues;
}
