/*
 * Four feature levels, Basic through HighSpeed, with implicit values 0 to 3.
 */
namespace Cyravex.Business.SelectionTool.Model.ValueObjects
{
    public enum FeatureKind
    {
        Basic,
        Standard,
        HighFeature,
        HighSpeed
    }
}
