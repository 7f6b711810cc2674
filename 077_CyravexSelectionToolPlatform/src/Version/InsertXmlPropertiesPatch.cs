// Missing from the first commit: the file-version patch that inserts properties into the graph XML elements at a location (XPath)
// (PatchFactory.CreateInsertXmlPropertiesPatch builds it from an InsertXmlPropertiesPatch description).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Undo;

namespace Cyravex.SelectionTool.Platform.Version;

public class InsertXmlPropertiesPatch : BasePatch<XElement, string, string>
{
    private readonly IPatchAddAction<XElement, string, IEnumerable<KeyValuePair<string, object>>> _action;
    private readonly IPatchRemoveAction<XElement, string, IEnumerable<KeyValuePair<string, object>>> _inverseAction;

    public InsertXmlPropertiesPatch(AbstractPatch<XElement> parent,
                                    string targetLocation,
                                    IEnumerable<KeyValuePair<string, object>> properties,
                                    IPatchAddAction<XElement, string, IEnumerable<KeyValuePair<string, object>>> action,
                                    IPatchRemoveAction<XElement, string, IEnumerable<KeyValuePair<string, object>>> inverseAction)
        : base(parent, targetLocation, null)
    {
        Properties = properties.ToList();
        _action = action;
        _inverseAction = inverseAction;
    }

    /// <summary>The properties to insert (key and value).</summary>
    public IReadOnlyList<KeyValuePair<string, object>> Properties { get; }

    public override bool HasAction => _action != null;

    public override bool HasInverseAction => _inverseAction != null;

    public override XElement Action()
    {
        return _action.Execute(Parent, Location, Properties);
    }

    /// <summary>
    /// As the other patches: without a value of its own the parent is rolled back first.
    /// </summary>
    public override XElement InverseAction()
    {
        if (null == Value)
        {
            _inverseAction.Execute(Parent, Location, Properties);
        }

        return _inverseAction.Execute(this, Location, Properties);
    }
}
