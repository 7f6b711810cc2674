using System.Collections.Generic;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Interface;

/// <summary>
/// Hook for one option, looked up by Id; DependsOnOptionIds lists the options whose state it reads,
/// so those are expected to be evaluated before this one.
/// </summary>
public interface IOptionExtension
{
    string Id { get; }
    /// <summary>
    /// Option ids this extension relies on; an empty sequence means it depends on no other option.
    /// </summary>
    IEnumerable<string> DependsOnOptionIds { get; }

    /// <summary>
    /// Add custom code which manipulates 'optionVisible' if option is not visible because of a logical dependency, mechanical dependency or a conflict
    /// Default is do nothing, just return 'optionVisible'
    /// </summary>
    bool OptionVisible(IInputConfigData inputConfig, IActualConfigData actualConfig);

    /// <summary>
    /// This order number would be used to update the secondary order number of configData. Override this method to parse the OrderNumber (Base order number + option order number)
    /// for secondary order number parsing. Base order number replacement might not always succeed in the Secondary Order Number array since 
    /// base order number will be available in Secondary Order Number array based on the Order Code 
    /// </summary>
    IOrderNumberData ParseSecondaryOrderNumber(IInputConfigData inputConfig, IActualConfigData actualConfig, IOrderNumberWithQuantity secondaryOrderNumber);

    /// <summary>
    /// Add custom code which use inputConfig and actual selction (groupSelection) to create the order number and description
    /// Default is do nothing, base class will create the order number and description based on the selected options and groups
    /// </summary>
    void ParseEvaluateOption(IInputConfigData inputConfig, IActualConfigData actualConfig, IOptionData optionData);

    /// <summary>
    /// Add custom code which used inputConfig and recalculate the orderNumberData
    /// Default is do nothing
    /// </summary>
    void PostEvaluateOption(IInputConfigData inputConfig, IActualConfigData actualConfig, IOptionData optionData, IPostEvaluateOptionConfig postEvaluateOptionConfig);

    /// <summary>
    /// Add custom code which runs after the whole configuration has been evaluated.
    /// Default is do nothing
    /// </summary>
    void PostEvaluateConfiguration(IInputConfigData inputConfig, IActualConfigData actualConfig);
}
