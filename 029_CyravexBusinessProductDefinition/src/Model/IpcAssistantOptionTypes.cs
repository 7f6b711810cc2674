/*
 * Lists six option kinds, three of them prefixed Performance; Number is value 0.
 */
namespace Cyravex.Business.ProductDefinition.Model;

public enum IpcAssistantOptionTypes
{
    Number,
    NumberList,
    TextList,
    PerformanceCheckbox,
    PerformanceTextList,
    PerformanceNumber
}
