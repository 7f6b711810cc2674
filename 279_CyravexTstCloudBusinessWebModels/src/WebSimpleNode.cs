/*
 * Tree node for the web client with an id, a name, properties, a node type that defaults to
 * SimpleNode, and children held in a private list. Add puts a child first and AddToBottom puts it
 * last, so repeated Add calls leave the children in reverse call order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Services;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models
{
  [DataContract]
  [DebuggerDisplay("Name={Name}, Type={Type}, Id={Id}")]
  public class WebSimpleNode
  {
    private List<WebSimpleNode> _children = new List<WebSimpleNode>();

    public WebSimpleNode()
    {
      this.Properties = new Dictionary<String, Object>();
      this.NodeType = "SimpleNode";
    }

    [DataMember(Name = "children")]
    public IEnumerable<WebSimpleNode> Children
    {
      get
      {
        return _children;
      }

      set
      {
        // The setter copies the given sequence into a new list, so later changes to the source do
        // not reach this node. Null becomes an empty list.
        _children = (value?.ToList()) ?? new List<WebSimpleNode>();
      }
    }

    [DataMember(Name = "id")]
    public String Id { get; set; }

    [DataMember(Name = "name")]
    public String Name { get; set; }

    [DataMember(Name = "properties")]
    public IDictionary<String, Object> Properties { get; set; }

    #region Overrides

    [DataMember(Name = "nodeType")]
    public String NodeType { get; set; }
    #endregion Overrides

    #region Public methods and operators

    public void Add(WebSimpleNode child)
    {
      if (null == child)
      {
        throw new ArgumentNullException("child");
      }

      // For example, Add(A) then Add(B) gives the order B, A.
      _children.Insert(0, child);
    }

    public void AddToBottom(WebSimpleNode child)
    {
      if (null == child)
      {
        throw new ArgumentNullException("child");
      }

      _children.Insert(_children.Count, child);
    }

    #endregion
  }
}
