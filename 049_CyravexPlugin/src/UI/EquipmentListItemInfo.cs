// Written from its caller (EquipmentIdentifierInfo: the locations and units offered for an equipment identifier).
namespace Cyravex.Plugin.UI;

/// <summary>
///   One location or unit that the user can choose: its id (stored on the object) and its text.
/// </summary>
[PublicAPI]
public class EquipmentListItemInfo
{
    public EquipmentListItemInfo(string id, string text)
    {
        Id = id;
        Text = text;
    }

    public string Id { get; }

    public string Text { get; }

    public override string ToString() => Text ?? Id;
}
