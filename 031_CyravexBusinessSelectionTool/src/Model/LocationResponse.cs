/*
 * Carries a single Net string that can be set only during object initialization.
 */
namespace Cyravex.Business.SelectionTool.Model;

public class LocationResponse
{
    public string Net { get; init; }
}
