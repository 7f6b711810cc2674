/*
 * Builds the decision-graph hierarchy from XML. Each SelectionGroup element under the given
 * element becomes a group node attached to a device-family or catalog node, each SelectionCategory
 * below it becomes a category node, and each SelectionOption below that becomes an option node.
 * The supplied AbstractGraphFactory creates every node from key/value pairs read from attributes;
 * the node's remaining attributes are then copied onto it, and it is added to the graph under its
 * parent before its children are built. Option elements are dispatched on SelectionOptionType to
 * the list, spinner or default builder, and optional copy-path and evaluation data are added as
 * prefixed properties.
 */
using System.Collections;
using System.Xml;
using System.Xml.Linq;
using Cyravex;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.PropertyGrid;
using Cyravex.SelectionTool.Platform.Data.XmlService.Parameter;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Platform.Data.XmlService;

internal static class XmlFactory
{
   /// <summary>
   /// Copies each attribute of the element onto the node under its local name, as the raw string,
   /// unless the node already holds that key. Callers run it after the factory has set the explicit
   /// properties, so those values win. For example, Foo="1" becomes node["Foo"] = "1", while an
   /// already set SelectionTypeId is left as it is.
   /// </summary>
   private static void AddAdditionalProperties(XElement xElement, INode selectionNode)
   {
      foreach (var xAtt in xElement.Attributes())
      {
         if (!selectionNode.ContainsKey(xAtt.Name.LocalName))
            selectionNode[xAtt.Name.LocalName] = xAtt.Value;
      }
   }

   /// <summary>
   ///   Add copy SelectionOptionPath values from XML file (if exists) to the given SelectionOption.
   /// </summary>
   /// <param name="optGraphSelectionNode">SelectionOption node</param>
   /// <param name="copySelectionOptionPath">Collection of linq XML elements ("CopySelectionOptionPath")</param>
   /// <returns>Return given SelectionOption object.</returns>
   private static SelectionOption AddCopySelectionOptionPathValues(SelectionOption optGraphSelectionNode,
      IEnumerable<XElement> copySelectionOptionPath)
   {
      // Only the first CopySelectionOptionPath element is read; any further ones are ignored.
      var copySelectionOptionPathEle = copySelectionOptionPath.FirstOrDefault();
      if (copySelectionOptionPathEle != null)
      {
         var xSelGroupId = copySelectionOptionPathEle.Attribute("SelectionGroupTypeId");
         var xSelCatId = copySelectionOptionPathEle.Attribute("SelectionCategoryTypeId");
         var xSelOptId = copySelectionOptionPathEle.Attribute("SelectionOptionTypeId");

         // Each of the three attributes is optional and is stored under its name prefixed with
         // "CopySelectionOptionPath.". For example, SelectionGroupTypeId="G1" gives the property
         // "CopySelectionOptionPath.SelectionGroupTypeId" = "G1".
         if (xSelGroupId != null)
            optGraphSelectionNode.AddProperty(
               $"CopySelectionOptionPath.{xSelGroupId.Name.LocalName}",
               xSelGroupId.Value);

         if (xSelCatId != null)
            optGraphSelectionNode.AddProperty(
               $"CopySelectionOptionPath.{xSelCatId.Name.LocalName}", xSelCatId.Value);

         if (xSelOptId != null)
            optGraphSelectionNode.AddProperty(
               $"CopySelectionOptionPath.{xSelOptId.Name.LocalName}", xSelOptId.Value);
      }

      // The same instance that came in is returned, so the caller's reassignment keeps the same
      // node.
      return optGraphSelectionNode;
   }


   /// <summary>
   ///   Add copy evaluation SelectionOption values from XML file (if exists) to the given SelectionOption.
   /// </summary>
   /// <param name="optGraphSelectionNode">SelectionOption node</param>
   /// <param name="evaluationSelectionOptionValues">Collection of linq XML elements</param>
   /// <returns>Return given SelectionOption object.</returns>
   private static SelectionOption AddEvaluationSelectionOptionValues(SelectionOption optGraphSelectionNode,
      IEnumerable<XElement> evaluationSelectionOptionValues)
   {
      // Only the first SelectionOptionEvalution element is read.
      var evaluationSelectionOptionValuesEle = evaluationSelectionOptionValues.FirstOrDefault();
      if (evaluationSelectionOptionValuesEle != null)
      {
         var regAtt = evaluationSelectionOptionValuesEle.Attribute("EvaluationType");
         var SelOptAtt = evaluationSelectionOptionValuesEle.Attribute("TargetSelectionOptionTypeId");

         // Keys take the prefix "SelectionOptionEvalution." as spelled in the element name, e.g.
         // "SelectionOptionEvalution.EvaluationType".
         if (regAtt != null)
            optGraphSelectionNode.AddProperty(
               $"SelectionOptionEvalution.{regAtt.Name.LocalName}", regAtt.Value);

         if (SelOptAtt != null)
            optGraphSelectionNode.AddProperty(
               $"SelectionOptionEvalution.{SelOptAtt.Name.LocalName}", SelOptAtt.Value);
      }

      return optGraphSelectionNode;
   }


   /// <summary>
   /// Builds the node for CheckBox options (type "BooleanOption") and for any unrecognised
   /// SelectionOptionType, which arrives with an empty type string. Unlike the list and spinner
   /// builders, it requires SelectionTypeId and TableValue and throws XmlException without them.
   /// TableColumn defaults to "".
   /// </summary>
   private static SelectionOption CreateDefaultSelectionOption(XElement optionGraphNode, XAttribute optSelectionTypeId,
      AbstractGraphFactory factory, string optType)
   {
      if (optSelectionTypeId == null)
         throw new XmlException("No data for SelectionTypeId attribute found");

      var optTableColumn = optionGraphNode.Attribute("TableColumn")?.Value ?? "";

      var xTableValues = optionGraphNode.Attribute("TableValue");
      if (xTableValues == null)
         throw new XmlException("No data for TableValue attribute found");

      // The `as` cast yields null when the factory's node is not a SelectionOption.
      var optGraphSelectionNode = factory.CreateNode(
         new KeyValuePair<string, object>("SelectionTypeId", optSelectionTypeId.Value),
         new KeyValuePair<string, object>("Type", optType),
         new KeyValuePair<string, object>("TableColumn", optTableColumn),
         new KeyValuePair<string, object>("TableValue", xTableValues.Value)) as SelectionOption;
      return optGraphSelectionNode;
   }

   private static SelectionOption CreateListOption(XElement optionGraphNode, XAttribute optSelectionTypeId,
      AbstractGraphFactory factory, string optType)
   {
      // This query is deferred: it runs each time ValueList is enumerated, not here. It scans
      // SelectionOptionValue descendants at any depth and skips elements lacking Value or
      // SelectionTypeId. For example, <SelectionOptionValue SelectionTypeId="A" Value="5"/> yields
      // the pair ("A", "5").
      var optionValueList = from selectionOptionValue in optionGraphNode.Descendants("SelectionOptionValue")
         let xAttribute = selectionOptionValue.Attribute("Value")
         where xAttribute != null
         let attribute = selectionOptionValue.Attribute("SelectionTypeId")
         where attribute != null
         select new KeyValuePair<string, object>(attribute.Value, xAttribute.Value);

      // TargetUnit stays null unless the attribute exists, in which case Unit.ParseName converts
      // its text.
      Unit? targetUnit = null;
      var xTargetUnit = optionGraphNode.Attribute("TargetUnit");
      if (xTargetUnit != null)
         targetUnit = Unit.ParseName(xTargetUnit.Value);

      var xTableColumn = optionGraphNode.Attribute("TableColumn");
      var optTableColumn = string.Empty;
      if (xTableColumn != null)
         optTableColumn = xTableColumn.Value;

      var xValueCondition = optionGraphNode.Attribute("ValueCondition");
      // ValueCondition defaults to "Equal" when the attribute is absent.
      var optValueCondition = "Equal";
      if (xValueCondition != null)
         optValueCondition = xValueCondition.Value;

      // Without a SelectionTypeId the node is created with no properties. The direct ListOption
      // casts below throw InvalidCastException if the factory's node is not a ListOption.
      var optGraphSelectionNode = optSelectionTypeId == null
         ? factory.CreateNode()
         : factory.CreateNode(new KeyValuePair<string, object>("SelectionTypeId", optSelectionTypeId.Value),
            new KeyValuePair<string, object>("Type", optType),
            new KeyValuePair<string, object>("TableColumn", optTableColumn),
            new KeyValuePair<string, object>("ValueCondition", optValueCondition));

      ((ListOption)optGraphSelectionNode).ValueList = optionValueList;
      ((SelectionOption)(ListOption)optGraphSelectionNode).TargetUnit = targetUnit;
      ((ListOption)optGraphSelectionNode).ValueCondition = optValueCondition;

      return optGraphSelectionNode as SelectionOption;
   }

   private static void CreateSelectionCategoryNodes(IDecisionGraph graph, XElement groupNode,
      SelectionGroup groupGraphNode, AbstractGraphFactory factory)
   {
      // Descendants searches the whole subtree of the group element, not only its direct children.
      foreach (var categoryNode in groupNode.Descendants("SelectionCategory"))
      {
         //resolve attribute
         var xSelectionTypeId = categoryNode.Attribute("SelectionTypeId");
         // The Type property receives the element's local name, i.e. "SelectionCategory".
         var type = categoryNode.Name.LocalName;

         var xSelCatName = categoryNode.Attribute("SelectionCategoryType");
         var selCatTable = categoryNode.Attribute("TableColumn")?.Value ?? "";
         var selCatOptionType = categoryNode.Attribute("OptionType")?.Value ?? "";

         var xCloneable = categoryNode.Attribute("Cloneable");
         var isCloneable = false;

         // Cloneable stays false when the attribute is missing or bool.TryParse rejects it. The
         // flag is stored as "True" or "False".
         if (xCloneable != null) bool.TryParse(xCloneable.Value, out isCloneable);

         // A category without SelectionCategoryType is skipped together with all of its options.
         if (xSelCatName == null) continue;

         //create node
         var catGraphNode = xSelectionTypeId == null
            ? factory.CreateNode()
            : factory.CreateNode(new KeyValuePair<string, object>("SelectionTypeId", xSelectionTypeId.Value),
               new KeyValuePair<string, object>("Type", type),
               new KeyValuePair<string, object>("SelectionCategoryType", xSelCatName.Value),
               new KeyValuePair<string, object>("TableColumn", selCatTable),
               new KeyValuePair<string, object>("OptionType",
                  selCatOptionType),
               new KeyValuePair<string, object>("Cloneable",
                  isCloneable.ToString(System.Globalization.CultureInfo.InvariantCulture)));

         // This runs after the explicit properties are set, so copied attributes only fill keys
         // that are still missing.
         AddAdditionalProperties(categoryNode, catGraphNode);

         //add node
         graph.Add(groupGraphNode, catGraphNode as SelectionCategory);

         // Options are built only after the category has been added to the graph under its group.
         CreateSelectionOptionNodes(graph, categoryNode, catGraphNode as SelectionCategory, factory);
      }
   }

   /// <summary>
   /// Same walk as the DeviceFamily overload except for the parent node. The parent must actually
   /// be a CatalogItem, or the cast in graph.Add throws InvalidCastException.
   /// </summary>
   internal static void CreateSelectionGroupNodes(IDecisionGraph graph, XElement element,
      ICatalogItem deviceFamilyLayerNode, AbstractGraphFactory factory)
   {
      foreach (var elemSelGroup in element.Descendants("SelectionGroup"))
      {
         //resolve attribute
         var xSelectionTypeId = elemSelGroup.Attribute("SelectionTypeId");
         var type = elemSelGroup.Name.LocalName;
         var xGroupName = elemSelGroup.Attribute("SelectionGroupType");

         // Groups lacking SelectionGroupType are skipped, and none of their categories are
         // created.
         if (xGroupName != null)
         {
            //create node
            var groupGraphNode = xSelectionTypeId == null
               ? factory.CreateNode()
               : factory.CreateNode(new KeyValuePair<string, object>("SelectionTypeId", xSelectionTypeId.Value),
                  new KeyValuePair<string, object>("Type", type),
                  new KeyValuePair<string, object>("SelectionGroupType", xGroupName.Value));

            AddAdditionalProperties(elemSelGroup, groupGraphNode);

            //add node
            graph.Add((CatalogItem)deviceFamilyLayerNode, groupGraphNode as SelectionGroup);
            CreateSelectionCategoryNodes(graph, elemSelGroup, groupGraphNode as SelectionGroup, factory);
         }
      }
   }

   /// <summary>
   /// Attaches each group node directly to the device family; otherwise identical to the
   /// catalog-item overload.
   /// </summary>
   internal static void CreateSelectionGroupNodes(IDecisionGraph graph, XElement element,
      DeviceFamily deviceFamilyNode, AbstractGraphFactory factory)
   {
      foreach (var elemSelGroup in element.Descendants("SelectionGroup"))
      {
         //resolve attribute
         var xSelectionTypeId = elemSelGroup.Attribute("SelectionTypeId");
         var type = elemSelGroup.Name.LocalName;
         var xGroupName = elemSelGroup.Attribute("SelectionGroupType");

         if (xGroupName != null)
         {
            //create node
            var groupGraphNode = xSelectionTypeId == null
               ? factory.CreateNode()
               : factory.CreateNode(new KeyValuePair<string, object>("SelectionTypeId", xSelectionTypeId.Value),
                  new KeyValuePair<string, object>("Type", type),
                  new KeyValuePair<string, object>("SelectionGroupType", xGroupName.Value));

            AddAdditionalProperties(elemSelGroup, groupGraphNode);

            //add node
            graph.Add(deviceFamilyNode, groupGraphNode as SelectionGroup);
            CreateSelectionCategoryNodes(graph, elemSelGroup, groupGraphNode as SelectionGroup, factory);
         }
      }
   }

   /// <summary>
   /// For each SelectionOption descendant of the category, the steps run in this order: map the XML
   /// control name to a node type, build the node, add the copy-path and evaluation properties,
   /// copy the remaining attributes, then attach the node to the category.
   /// </summary>
   private static void CreateSelectionOptionNodes(IDecisionGraph graph, XElement categoryNode,
      SelectionCategory catGraphNode, AbstractGraphFactory factory)
   {
      foreach (var optionNode in categoryNode.Descendants("SelectionOption"))
      {
         var xSelectionTypeId = optionNode.Attribute("SelectionTypeId");
         var xOptionType = optionNode.Attribute("SelectionOptionType");
         // ReSharper disable once IdentifierTypo
         var optType = string.Empty;

         // Options without SelectionOptionType stop the whole build with a FactoryException.
         if (xOptionType == null) throw new FactoryException("optXmlType ist NULL");

         // Unmatched control names leave optType empty, which routes the option to
         // CreateDefaultSelectionOption with an empty Type.
         switch (xOptionType.Value)
         {
            case "CheckBox":
               optType = "BooleanOption";
               break;
            case "Spinner":
               optType = "SpinnerOption";
               break;
            case "ComboBox":
               optType = "ListOption";
               break;
         }

         SelectionOption? optGraphSelectionNode;
         //create node
         switch (optType)
         {
            case "ListOption":
               optGraphSelectionNode = CreateListOption(optionNode, xSelectionTypeId, factory, optType);
               break;
            case "SpinnerOption":
               optGraphSelectionNode = CreateSpinnerOption(optionNode, xSelectionTypeId, factory, optType);
               break;
            default:
               optGraphSelectionNode = CreateDefaultSelectionOption(optionNode, xSelectionTypeId, factory, optType);
               break;
         }

         // ToList lets Any and FirstOrDefault share one scan; matches come from any depth below
         // the option.
         var copySelectionOptionPaths = optionNode.Descendants("CopySelectionOptionPath").ToList();
         if (copySelectionOptionPaths.Any())
            optGraphSelectionNode = AddCopySelectionOptionPathValues(optGraphSelectionNode, copySelectionOptionPaths);

         var evaluationSelectionOption = optionNode.Descendants("SelectionOptionEvalution").ToList();
         if (evaluationSelectionOption.Any())
            optGraphSelectionNode = AddEvaluationSelectionOptionValues(optGraphSelectionNode, evaluationSelectionOption);

         // This runs after the prefixed properties are added; attribute names such as Min or
         // SelectionOptionType are copied only if the builder did not set them already.
         AddAdditionalProperties(optionNode, optGraphSelectionNode);

         //add node
         graph.Add(catGraphNode, optGraphSelectionNode);
      }
   }

   /// <summary>
   ///    Reads the given element and creates the parameter for a spinner option.
   /// </summary>
   /// <param name="optionGraphNode">The element.</param>
   /// <param name="optSelectionTypeId"></param>
   /// <param name="factory"></param>
   /// <param name="optType"></param>
   private static SelectionOption CreateSpinnerOption(XElement optionGraphNode, XAttribute optSelectionTypeId,
      AbstractGraphFactory factory, string optType)
   {
      // Every spinner value is kept as a string. The defaults are "" for TableColumn, Min and Max,
      // "1" for StepSize, "0" for DecimalPlace and "Equal" for ValueCondition.
      var xTableColumn = optionGraphNode.Attribute("TableColumn");
      var optTableColumn = string.Empty;
      if (xTableColumn != null)
         optTableColumn = xTableColumn.Value;

      var xMin = optionGraphNode.Attribute("Min");
      var optMin = string.Empty;

      if (xMin != null)
         optMin = xMin.Value;

      var xMax = optionGraphNode.Attribute("Max");

      var xStepSize = optionGraphNode.Attribute("StepSize");
      var optStepSize = "1";
      if (xStepSize != null)
         optStepSize = xStepSize.Value;

      var xDecimalPlace = optionGraphNode.Attribute("DecimalPlace");
      var optDecimalPlace = "0";
      if (xDecimalPlace != null)
         optDecimalPlace = xDecimalPlace.Value;

      var xValueCondition = optionGraphNode.Attribute("ValueCondition");
      var optMax = xMax?.Value ?? "";
      // Without a SelectionTypeId, a bare node is created and none of these defaults are stored.
      // Only the raw attributes reach it later, through AddAdditionalProperties in the caller.
      var optGraphSelectionNode = optSelectionTypeId == null
         ? factory.CreateNode()
         : factory.CreateNode(new KeyValuePair<string, object>("SelectionTypeId", optSelectionTypeId.Value),
            new KeyValuePair<string, object>("Type", optType),
            new KeyValuePair<string, object>("TableColumn", optTableColumn),
            new KeyValuePair<string, object>("Min", optMin),
            new KeyValuePair<string, object>("Max", optMax),
            new KeyValuePair<string, object>("ValueCondition", xValueCondition?.Value ?? "Equal"),
            new KeyValuePair<string, object>("StepSize", optStepSize),
            new KeyValuePair<string, object>("DecimalPlace", optDecimalPlace));

      return optGraphSelectionNode as SelectionOption;
   }
}
