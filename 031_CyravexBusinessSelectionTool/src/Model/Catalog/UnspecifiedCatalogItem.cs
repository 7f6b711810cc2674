/*
 * Defines a catalog node kind that refuses children. Each of its four insert overrides only logs a
 * warning naming the calling method and returns, without calling the base insert.
 */
using Cyravex.Business.SelectionTool.Model.Catalog.Visitor;
using Cyravex.Logging;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Cyravex.Business.SelectionTool.Model.Catalog;

public class UnspecifiedCatalogItem : CatalogItem
{
  /// <summary>
  /// The parameterless form gives an item whose name and id are both empty.
  /// </summary>
  public UnspecifiedCatalogItem()
    : this(string.Empty, string.Empty)
  {
  }

  public UnspecifiedCatalogItem(string name, string id)
    : base(name, id)
  {
  }

  public override void InsertAfter(ICatalogNode siblingNode, IEnumerable<ICatalogNode> nodes)
  {
    // GetCurrentMethod can return null. Passing that null explicitly skips the "Insert" default,
    // so the warning then embeds an empty method name.
    DoLog(MethodBase.GetCurrentMethod()?.Name);
    return;
  }

  public override void InsertBack(IEnumerable<ICatalogNode> nodes)
  {
    DoLog(MethodBase.GetCurrentMethod()?.Name);
    return;
  }

  public override void InsertBefore(ICatalogNode siblingNode, IEnumerable<ICatalogNode> nodes)
  {
    DoLog(MethodBase.GetCurrentMethod()?.Name);
    return;
  }

  public override void InsertFront(IEnumerable<ICatalogNode> nodes)
  {
    DoLog(MethodBase.GetCurrentMethod()?.Name);
    return;
  }

  public override T Visit<T>(ICatalogVisitor<T> visitor)
  {
    return visitor.DoForUnspecifiedCatalogItem(this);
  }

  protected override ICatalogNode CreateClonePrototype()
  {
    return new UnspecifiedCatalogItem(Name, Id);
  }

  /// <summary>
  /// The "Insert" default applies only when a caller leaves out the argument.
  /// </summary>
  private static void DoLog(string methodName = "Insert")
  {
    GLog.Warning("An attempt was made to insert a \"CatalogNode\" into an \"UnspecifiedCatalogItem\" using an " + methodName + " function." + Environment.NewLine + "Class: UnspecifiedCatalogItem.cs");
  }
}
