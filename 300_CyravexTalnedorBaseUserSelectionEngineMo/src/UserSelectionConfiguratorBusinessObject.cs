using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Model;

/// <summary>
/// Base of every node of a user selection graph (compositions, lists, options). Its state is kept in the
/// node's property bag, so a change raises ObjectChanged with the changed key and is copied on clone.
/// </summary>
public class UserSelectionConfiguratorBusinessObject : Identifiable
{
    public UserSelectionConfiguratorBusinessObject()
    {
        Type = GetType().Name;
        Visible = true;
        Active = true;
    }

    /// <summary>Dotted path of names from the root, e.g. "Root.Page.Option".</summary>
    public string TreeId
    {
        get => this[nameof(TreeId)] as string;
        set => this[nameof(TreeId)] = value;
    }

    /// <summary>Text of the current error, null when the node is valid.</summary>
    public string ErrorState
    {
        get => this[nameof(ErrorState)] as string;
        set => this[nameof(ErrorState)] = value;
    }

    public bool Visible
    {
        get => GetBool(nameof(Visible));
        set => this[nameof(Visible)] = value;
    }

    public bool Active
    {
        get => GetBool(nameof(Active));
        set => this[nameof(Active)] = value;
    }

    /// <summary>Internal nodes take part in the logic but are not user selections.</summary>
    public bool IsInternal
    {
        get => GetBool(nameof(IsInternal));
        set => this[nameof(IsInternal)] = value;
    }

    protected bool GetBool(string key) => this[key] is bool b ? b : this[key] is string s && bool.TryParse(s, out var parsed) && parsed;

    public override object Clone()
    {
        var clone = (UserSelectionConfiguratorBusinessObject)System.Activator.CreateInstance(GetType());
        clone.Id = Id;
        CopyPropertiesTo(clone);
        return clone;
    }
}
