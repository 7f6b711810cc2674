/*
 * Wraps a model accessory behind the IAccessory interface used by rule code. Identity and order
 * quantity are read straight from the model object. Article-group, device-type and
 * article-property lookups go to the product service, keyed by the accessory's Mlfb. The equipment
 * identifier is derived from the accessory together with the solution graph. Property reads and
 * writes pass through to the model object, so the wrapper keeps no state beyond the three
 * references set in the constructor.
 */
using Model = Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Helper;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

public class Accessory : IAccessory
{
    private readonly Model.Accessory _accessory;
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;

    /// <inheritdoc cref="IAccessory"/>
    public Accessory(Model.Accessory accessory, IProductService productService, ISolutionGraph solutionGraph)
    {
        _accessory = accessory;
        _productService = productService;
        _solutionGraph = solutionGraph;
    }

    /// <inheritdoc />
    public string Mlfb => _accessory.Mlfb;
    
    /// <inheritdoc />
    public string Id => _accessory.Id;

    /// <inheritdoc />
    public bool IsMemberOfArticleGroup(string articleGroup)
    {
        return _productService.IsMemberOfArticleGroup(_accessory.Mlfb, articleGroup);
    }

    /// <inheritdoc />
    public bool IsMemberOfDeviceType(string deviceTypeId)
    {
        return _productService.IsMemberOfDeviceType(_accessory.Mlfb, deviceTypeId);
    }

    /// <inheritdoc />
    public int ProposedOrderQuantity => _accessory.ProposedOrderQuantity;

    public string GetArticlePropertyValue(string id)
    {
        // The string form is built from the unit-carrying value via AsString, so both getters rest
        // on the same product-service lookup.
        return GetArticlePropertyValueWithUnit(id).AsString();
    }

    public ValueWithUnit GetArticlePropertyValueWithUnit(string id)
    {
        return _productService.GetArticlePropertyValue(_accessory.Mlfb, id);
    }

    public EquipmentIdentifier EquipmentIdentifier
    {
        get
        {
            // Recomputed on every read rather than cached, so it reflects the solution graph as it
            // is at the moment of access.
            return EquipmentIdentifierHelper.EquipmentIdentifierFor(_accessory, _solutionGraph);
        }
    }

    public bool HasAutoCorrectedEquipmentIdentifier
    {
        get 
        {
            // The flag may be stored either as text or as a boolean. Text is parsed with
            // bool.Parse, which accepts "True" or "False" in any case with surrounding whitespace
            // and throws a FormatException for anything else.
            if (_accessory["HasAutoCorrectedEquipmentIdentifier"] is string isAutoCorrectedEquipmentIdentifierBoolAsString)
                return bool.Parse(isAutoCorrectedEquipmentIdentifierBoolAsString);
            // Any other stored value, including null, yields false.
            return _accessory["HasAutoCorrectedEquipmentIdentifier"] is bool isAutoCorrectedEquipmentIdentifier && isAutoCorrectedEquipmentIdentifier;
        }
    }

    public bool SetEquipmentIdentifierLabel(EquipmentIdentifier equipmentIdentifier)
    {
        // The label is written under the "EquipmentSubLabel" key, and the model's SetProperty
        // result is returned unchanged.
        return _accessory.SetProperty("EquipmentSubLabel", equipmentIdentifier.Label, true);
    }

    public object GetProperty(string id)
    {
        return _accessory.GetProperty(id);
    }

    public void SetProperty(string id, object value)
    {
        _accessory.SetProperty(id, value, true);
    }

    public bool IsPropertyTrue(string propertyKey) => _accessory.GetProperty(propertyKey).IsTruthy();
}
