/*
 * A device with properties that can also test a property key for true; IEt200SpDevice takes this
 * member through both this interface and IIdentifiable.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

internal interface ISiplusExtremeDevice : IDeviceWithProperties
{
    bool IsPropertyTrue(string propertyKey);
}
