namespace Cyravex.Business.ProductDefinition.Model;

public enum SelectionModes
{
    Single,
    Multi,
    SingleCount,
    MultiCount
}
