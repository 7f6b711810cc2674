/*
 * Static helpers for a product definition graph: they derive group completion and visibility by
 * walking parent links, load a graph from an XML file into an existing XGraph, and prune nodes or
 * properties that should not be delivered. A load runs in a fixed order: resolve the product
 * level, deserialize the file with a factory for that level, set mapping modes on the new graph,
 * clear the target for family files, set the target's level, then merge. Removal methods snapshot
 * their node or edge sequences with ToList before calling RemoveNode, so the removals do not alter
 * the sequence being iterated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Exceptions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Services;
using Cyravex.Graph;
using Cyravex.XGraph;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Exceptions;
using Cyravex.ServiceLocation;
using System.Xml;

namespace Cyravex.Business.ProductDefinition.Helper
{
  public static class ProductDefinitionGraphHelper
  {
    public static CompletionState GetGroupCompletionState(IProductDefinitionGraph graph, Group group)
    {
      // A group counts as complete when none of its options is incomplete, or when it is hidden or
      // inactive. A hidden group with an incomplete option is therefore still complete, and a
      // group with no options is complete.
      return !graph.GetOptionsFromGroup(group).Any( option => option.Status == CompletionState.incomplete) || !group.Visible || !group.Active
        ? CompletionState.complete : CompletionState.incomplete;
    }

    private static InputElement GetParentInputElement(InputElement currentElement)
    {
      // The parent is the source of the first composition edge whose target is this element.
      // Enumerable.First throws when no edge matches, and the "as" cast yields null when the
      // source is not an InputElement.
      return currentElement.Edges.First(ed =>
          ed.Aggregation == AggregationType.Composition &&
          ed.Target == currentElement)
        .Source as InputElement;
    }

    public static T GetParentOfType<T>(InputElement sourceElement) where T : InputElement
    {
      var parentInputElement = GetParentInputElement(sourceElement);
      // Climbs one composition level at a time until an ancestor of type T is found or the chain
      // yields null. A null result means no ancestor of type T was reached.
      while (!(parentInputElement is T) && parentInputElement != null)
        parentInputElement = GetParentInputElement(parentInputElement);

      return parentInputElement as T;
    }

    public static bool IsParentVisible(IProductDefinitionGraph productDefinitionGraph, ProductDefinitionElement currentElement)
    {
      if (currentElement == null)
        return false;

      bool isParentVisible = true;
      // Walks upward by type: an Option goes to its group, a Group to its parent group, and an
      // OptionValue to its option. Each step fails on a missing or invisible link. Element types
      // not matched here count as visible.
      switch (currentElement)
      {
        case Option _:
          Group option = productDefinitionGraph.GetGroup(currentElement as Option);
          if (option == null)
            return false;
          if (!option.Visible)
            return false;
          // Recurses with the group itself, so the group's own Visible flag is checked again
          // before the walk moves to its parent group.
          isParentVisible = IsParentVisible(productDefinitionGraph, option);
          break;
        case Group _:
          if (!currentElement.Visible)
            return false;
          Group parentGroup = productDefinitionGraph.GetParentGroup(currentElement as Group);
          // A group with no parent group is a top-level group, so the walk ends with true.
          if (parentGroup == null)
            return true;
          isParentVisible = IsParentVisible(productDefinitionGraph, parentGroup);
          break;
        case OptionValue _:
          ListOptionBase option1 = productDefinitionGraph.GetOption(currentElement as OptionValue);
          if (option1 == null)
            return false;
          // An internal option ends the walk as visible, without checking its own Visible flag or
          // its ancestors.
          if (option1.Internal)
            return true;
          if (!option1.Visible)
            return false;
          isParentVisible = IsParentVisible(productDefinitionGraph, option1);
          break;
      }
      return isParentVisible;
    }

    public static void LoadGraphFromFile(
      IProductDefinitionGraph productDefinitionGraph,
      string fileName,
      bool fileIsProductFamily,
      ProductLevels currentProductLevel,
      MappingMode mappingMode)
    {
      // This overload resolves IFileAccess from the service locator and passes it to the overload
      // below.
      LoadGraphFromFile(productDefinitionGraph, fileName, fileIsProductFamily, currentProductLevel, mappingMode,
        ServiceLocator.Current.GetInstance<IFileAccess>());
    }

    public static void LoadGraphFromFile(
      IProductDefinitionGraph productDefinitionGraph,
      string fileName,
      bool fileIsProductFamily,
      ProductLevels currentProductLevel,
      MappingMode mappingMode,
      IFileAccess fileAccess)
    {
      // The target must be the concrete XGraph type because it may be cleared through that type
      // further down.
      if (!(productDefinitionGraph is XGraph.XGraph))
        throw new ProductDefinitionGraphException("Graph is not of type XGraph");
      // A product family file is always loaded at the ProductFamily level, whatever the current
      // level is. Any other file is loaded at currentProductLevel.
      ProductLevels graphType = fileIsProductFamily ? ProductLevels.ProductFamily : currentProductLevel;
      IXGraph newXGraph = LoadAndDeserializeGraphFile(fileName, graphType, fileAccess);
      if (newXGraph == null)
        throw new NullReferenceException("Deserialized graph is null");
      if (!(newXGraph is IProductDefinitionGraph productDefinitionGraph1))
        throw new Exception("newGraph is not an IProductDefinitionGraph");
      // When a mapping-level file is loaded in source or target mode, the selected product type is
      // deleted from the loaded graph before it is merged.
      if ((mappingMode == MappingMode.MappingSource || mappingMode == MappingMode.MappingTarget) &&
          graphType == ProductLevels.Mapping)
        productDefinitionGraph1.DeleteSelectedProductType();
      // Mapping modes are set on the loaded graph, not on the target, so they are already in place
      // when the merge copies its elements.
      SetMappingMode(graphType, mappingMode, productDefinitionGraph1);
      // A family load empties the target first, so the family graph is merged into an empty graph.
      if (fileIsProductFamily)
        ((XGraph.XGraph) productDefinitionGraph).Clear();
      productDefinitionGraph.ProductLevel = graphType;
      MergeGraphs(productDefinitionGraph, mappingMode, graphType, productDefinitionGraph1);
    }

    private static IXGraph LoadAndDeserializeGraphFile(
      string filePath,
      ProductLevels graphType,
      IFileAccess fileAccess)
    {
      using (Stream stream = fileAccess.ReadAllAsStream(filePath))
      {
        using (XmlTextReader textReader = new XmlTextReader(stream))
        {
          // With no XmlResolver, the reader does not fetch external resources such as DTDs or
          // entities referenced by the file.
          textReader.XmlResolver = null;
          return XGraphXmlSerializer.Deserialize(textReader, (Cyravex.XGraph.AbstractGraphFactory) new ProductDefinitionGraphFactory(graphType));
        }
      }
    }

    private static void MergeGraphs(
      IProductDefinitionGraph productDefinitionGraph,
      MappingMode mappingMode,
      ProductLevels pLevel,
      IProductDefinitionGraph newProductDefinitionGraph)
    {
      ProductLevels levelForPredicate = pLevel;
      // In mapping source or target mode, the filters compare DefinedIn against ProductType
      // instead of Mapping, the level that was deleted from the loaded graph.
      if (pLevel == ProductLevels.Mapping && (mappingMode == MappingMode.MappingSource || mappingMode == MappingMode.MappingTarget))
        levelForPredicate = ProductLevels.ProductType;
      // The two filters select input elements and identifiable associations whose DefinedIn
      // differs from levelForPredicate. The merge runs with ReplaceLeftToRight.
      MergeTool.Merge(productDefinitionGraph, newProductDefinitionGraph, MergeTool.MergeAction.ReplaceLeftToRight, n => n is InputElement && (n as InputElement).DefinedIn != levelForPredicate, e => (e as IdentifiableAssociation).DefinedIn != levelForPredicate);
      XGraphHelper.Replace(newProductDefinitionGraph, productDefinitionGraph);
    }    

    public static void RemoveDefaultArticleForIpcTypeGroup(
      IProductDefinitionGraph productDefinitionGraph,
      Group ipcTypeGroup)
    {
      // Nothing is removed when the IPC type group has no base article or when no article shares
      // its DefaultMlfb.
      var baseArticle = IpcArticleHelper.GetBaseArticle(productDefinitionGraph, ipcTypeGroup);
      if (baseArticle == null) return;
      // Matching is by DefaultMlfb alone, so only the first article with that value is removed,
      // and it may be the base article itself.
      var matchingArticle = productDefinitionGraph.GetArticles().FirstOrDefault(art => art.DefaultMlfb == baseArticle.DefaultMlfb);
      if (matchingArticle == null) return;
      productDefinitionGraph.RemoveNode(matchingArticle);
    }   

    public static void RemoveEdgePropertiesNotForCapd(IProductDefinitionGraph productDefinitionGraph)
    {
      var removedProperties = new HashSet<string>();
      // Strips every property from every identifiable association in the graph. The property list
      // is copied before the removals so that the dictionary being read is not changed during the
      // loop.
      foreach (var edge in productDefinitionGraph.GetIdentifiableAssociations<IdentifiableAssociation>().ToList())
        if (edge.GetPropertyDictionary().Any())
        {
          var listCopy = edge.GetPropertyDictionary().ToList();
          listCopy.ForEach(prop => edge.RemoveProperty(prop.Key));
          listCopy.Where(p => !removedProperties.Contains(p.Key)).ToList().ForEach(pp => removedProperties.Add(pp.Key));
        }
    }

    public static void RemoveElementsNotToBeDelivered(IProductDefinitionGraph productDefinitionGraph)
    {
      foreach (DeliveryElement inputElement in productDefinitionGraph.GetInputElements<DeliveryElement>().ToList())
      {
        // Elements whose Delivery flag is false are removed.
        if (!inputElement.Delivery)
        {
          // The node is removed only after its conditioned actions are looked up, and the first
          // element still in use aborts with an exception, leaving earlier removals in place.
          var conditionedActions = productDefinitionGraph.GetConditionedActions(inputElement).ToList();
          if (conditionedActions.Any())
          {
            var message = $"Element {inputElement.Id}-{inputElement.Name} has Delivery set to <false> but is currently used by the following ConditionedActions:\r\n\r\n";
            // Each action's name is added on its own line, so the exception message lists every
            // action that still uses the element.
            conditionedActions.ForEach(ca => message = message + ca.Name + "\r\n");
            throw new GraphHelperException(message);
          }
          productDefinitionGraph.RemoveNode(inputElement);
        }
      }
    }

    public static void RemoveInputElementPropertiesNotForCapd(IProductDefinitionGraph productDefinitionGraph)
    {
      // These property names are kept on input elements. All other properties are removed.
      var propertiesWhiteList = new HashSet<string>()
      {
        "HideInAssistent",
        "TextShort",
        "UseUnpluggedArticlesForNetworking",
        "Image",
        "IsNew",
        "PreConfiguredOnly",
        "DeliveryTst",
        "FactoryFlagSewc",
        "FactoryFlagAcus",
        "PassMarkRating",
        "PerformanceAssistantOption",
        "PerformanceFactor",
        "PerformanceGroup",
        "PerformanceFactorIsPureCoefficient",
        "PerformanceFactorIsReciprocal",
        "PerformanceFactorIsInverse",
        "IsBaseArticle",
        "TrunkMlfb",
        "ZOptionsGroup",
        "ZOptionMlfbSuffixProperty",
        "CompareOperator",
        "DontCacheAccessoriesSelection",
        "ModuleOpenersKey",
        "ModuleClosersKey",
        "ModuleSwitchersKey",
        "AccessoryOpenersKey",
        "AccessoryClosersKey",
        "AccessorySwitchersKey",
        "MaxAllowedClosers"
      };
      foreach (var element in productDefinitionGraph.GetInputElements<InputElement>().ToList())
      {
        // A property is kept if its key is in the whitelist or starts with
        // "AssistantDefinitionPrefix". For example, "Image" and "AssistantDefinitionPrefixFoo"
        // stay, while "Notes" is removed.
        if (element.GetPropertyDictionary().Any())
          element.GetPropertyDictionary().Where(prop => !propertiesWhiteList.Contains(prop.Key))
                                         .Where(prop => !prop.Key.StartsWith("AssistantDefinitionPrefix")).ToList()
                                         .ForEach( prop => element.RemoveProperty(prop.Key));
      }
    }

    /// <summary>Removes from the graph all delivery elements whose delivery property with the given name is set to false.
    /// </summary>
    private static void RemoveNonDeliveryElements(
      IProductDefinitionGraphService graphService,
      IProductDefinitionGraph productDefinitionGraph,
      string propertyName)
    {
      foreach (DeliveryElement inputElement in productDefinitionGraph.GetInputElements<DeliveryElement>().ToList())
      {
        // The flag is stored as a string. A missing property leaves the element in place.
        // bool.Parse accepts "true" or "false" in any letter case and throws a FormatException on
        // any other text.
        var deliveryProperty = inputElement.GetProperty(propertyName) as string;
        if (deliveryProperty != null && !bool.Parse(deliveryProperty))
        {
          //remove ConditionedActions first
          var parent = productDefinitionGraph.GetParent(inputElement);
          if (inputElement is OptionListValue listValue)
          {
            // Distinct stops the same conditioned action from being removed twice when it is
            // reached through more than one path.
            foreach (var cA in graphService.GetAllConditionedActionsOnListValue(productDefinitionGraph, listValue).Distinct()
                                           .ToList())
              productDefinitionGraph.RemoveNode(cA); 
          }

          productDefinitionGraph.RemoveNode(inputElement);
          // Removing a list value can leave its option list empty, so only an OptionList parent is
          // checked for cleanup.
          if (parent is OptionList optionList)
            RemoveOptionListIfAllListValuesRemoved(productDefinitionGraph, optionList);
        }
      }
    }

    public static void RemoveNoOpConditionedActions(IProductDefinitionGraph productDefinitionGraph)
    {
      foreach (var conditionedAction in productDefinitionGraph.GetInputElements<ConditionedAction>()
                                                              .Where(ca => ca.DontExecute).ToList())
      {
        productDefinitionGraph.RemoveNode(conditionedAction);
      }
    }

    public static void RemoveNoPmdDeliveryElements(
      IProductDefinitionGraphService graphService,
      IProductDefinitionGraph productDefinitionGraph)
    {
      RemoveNonDeliveryElements(graphService, productDefinitionGraph, "DeliveryPmd");
    }

    public static void RemoveNoTstDeliveryElements(
      IProductDefinitionGraphService graphService,
      IProductDefinitionGraph productDefinitionGraph)
    {
      RemoveNonDeliveryElements(graphService, productDefinitionGraph, "DeliveryTst");
    }

    private static void RemoveOptionListIfAllListValuesRemoved(IProductDefinitionGraph productDefinitionGraph, OptionList optionList)
    {
      var optionListValues = productDefinitionGraph.GetOptionListValuesFromOption(optionList);
      // The list is kept while it still has values. It is also kept when it has no parent.
      if (optionListValues.Any()) return;
      var optionListParent = productDefinitionGraph.GetParent(optionList);
      if (optionListParent == null) return;
      productDefinitionGraph.RemoveNode(optionList);
      // The parent of the emptied list is removed together with the list. For example, when an
      // option list has lost its only value, both the list and the node that contains it are
      // removed.
      productDefinitionGraph.RemoveNode(optionListParent);
    }

    public static void RemoveOtherProductTypes(IProductDefinitionGraph productDefinitionGraph)
    {
      Group currentType = productDefinitionGraph.GetSelectedProductType();
      if (null == currentType)
        return;
      // Nothing is removed when no product type is selected or when the selected type is a
      // mapping.
      if (currentType.IsMapping)
        return;
      foreach (Group productType in productDefinitionGraph.GetInputElements<Group>().Where( 
                 grp => grp.ProductType && grp != currentType).ToList())
      {
        // Another product type is kept if any shared Operand association points to it, or if it is
        // a mapping. Every other product type besides the selected one is removed.
        if (!productDefinitionGraph.GetIncomingAssociations<Operand>(productType, AggregationType.Shared).Any() && !productType.IsMapping)
          productDefinitionGraph.RemoveNode(productType);
      }
    }

    /// <summary>
    /// Removes all Articles from the product type which are not referenced in the product type or in the product family.
    /// </summary>
    public static void RemoveUnreferencedFamilyElements(IProductDefinitionGraph productDefinitionGraph)
    {
      Group currentType = productDefinitionGraph.GetSelectedProductType();
      if (null == currentType)
        return;
      foreach (Article inputElement in productDefinitionGraph.GetInputElements<Article>().ToList())
      {
        // Counts incoming shared edges defined at ProductType or ProductFamily. Composition edges
        // count only when they are defined at ProductType.
        IEnumerable<IdentifiableAssociation> associations = 
          inputElement.GetIncomingEdges(AggregationType.Shared)
                      .OfType<IdentifiableAssociation>()
                      .Where(edge => edge.DefinedIn == ProductLevels.ProductType || edge.DefinedIn == ProductLevels.ProductFamily);
        bool hasCompositionInProductType =
          inputElement.GetIncomingEdges(AggregationType.Composition)
                      .OfType<IdentifiableAssociation>()
                      .Any(edge => edge.DefinedIn == ProductLevels.ProductType);
        // An article with neither kind of edge is removed. For example, an article whose only
        // incoming edge is a family-level composition is removed.
        if (!hasCompositionInProductType && !associations.Any())
          productDefinitionGraph.RemoveNode(inputElement);
      }
    }

    public static void SetMappingMode(
      ProductLevels pLevel,
      MappingMode mappingMode,
      IProductDefinitionGraph productDefinitionGraph)
    {
      // The Mapping level uses its own rules. Every other level overwrites the mode on all
      // conditioned actions.
      if (pLevel == ProductLevels.Mapping)
        UpdateMappingModeForMappingLevel(mappingMode, productDefinitionGraph);
      else
        UpdateMappingModeForFamilyOrType(mappingMode, productDefinitionGraph);
    }

    public static void UpdateGroupCompletionState(
      this IProductDefinitionGraph productDefinitionGraph,
      Group startGroup)
    {
      if (startGroup == null)
        return;
      // The start group is handled together with all of its nested groups, in the order
      // GetGroupsRecursive returns them.
      var groupList = new List<Group> {startGroup};
      groupList.AddRange(productDefinitionGraph.GetGroupsRecursive(startGroup));
      foreach (var group in groupList)
      {
        // Template groups keep their current status.
        if (!group.Template)
          group.Status = GetGroupCompletionState(productDefinitionGraph, group);
      }
    }

    private static void UpdateMappingModeForFamilyOrType(
      MappingMode mappingMode,
      IProductDefinitionGraph productDefinitionGraph)
    {
      // Every conditioned action found recursively gets the given mode, replacing whatever mode it
      // had before.
      foreach (ConditionedAction conditionedAction in productDefinitionGraph.GetConditionedActions(GraphSearchLevels.Recursive))
        conditionedAction.MappingMode = mappingMode;
    }

    private static void UpdateMappingModeForMappingLevel(
      MappingMode mappingMode,
      IProductDefinitionGraph productDefinitionGraph)
    {
      // In the self-mapping mode, only conditioned actions still set to None get the new mode.
      // Actions that already have a mode keep it.
      if (mappingMode == MappingMode.MappintItSelf)
      {
        foreach (ConditionedAction conditionedAction in productDefinitionGraph.GetConditionedActions(GraphSearchLevels.Recursive))
        {
          if (conditionedAction.MappingMode == MappingMode.None)
            conditionedAction.MappingMode = mappingMode;
        }
      }
      else
      {
        // Otherwise every input element node in the graph gets the new mode, except those already
        // marked Family, which keep Family.
        foreach (InputElement inputElement in ((IXGraph) productDefinitionGraph).Nodes.OfType<InputElement>().ToList())
        {
          if (inputElement.MappingMode != MappingMode.Family)
            inputElement.MappingMode = mappingMode;
        }
      }
    }
  }
}
