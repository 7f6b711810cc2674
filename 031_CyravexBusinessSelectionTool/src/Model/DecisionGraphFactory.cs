/*
 * Builds the nodes, edges and graph of a decision graph, mostly from loose key/value property
 * lists. CreateNode reads the "SelectionTypeId" and "Type" entries, picks a typed static creator
 * by the Type string, and passes it the same array, from which each creator pulls its own named
 * entries. Once the node exists, every input pair is copied onto it through its indexer. Each
 * lookup uses SingleOrDefault, so a key that appears twice throws InvalidOperationException. A key
 * that is absent yields a default pair whose Key is null, which is how the code detects that an
 * entry is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.Business.SelectionTool.Model
{
    public class DecisionGraphFactory : GraphFactory
    {
        #region methods


        /// <summary>
        /// Only tableValue is checked. A null selectionTypeId or tableColumn is passed on to the
        /// BooleanOption constructor unchanged.
        /// </summary>
        public static BooleanOption CreateBooleanOption(string selectionTypeId, string tableColumn, string tableValue)
        {
            if(tableValue == null)
                throw new ArgumentNullException(nameof(tableValue));
            return new BooleanOption(selectionTypeId, tableColumn, tableValue);
        }

        public static BooleanOption CreateBooleanOption(string selectionTypeId, params KeyValuePair<string, object>[] properties)
        {
            // A null array falls back to empty strings for the column and value rather than
            // failing.
            if (properties == null)
                return CreateBooleanOption(selectionTypeId, "", "");

            var tableColumn = properties.SingleOrDefault(kvp => kvp.Key == "TableColumn");
            var tableValue = properties.SingleOrDefault(kvp => kvp.Key == "TableValue");
            // A missing "TableValue" entry raises FactoryException. An entry that is present but
            // not a string becomes null through the "as" cast and then fails with
            // ArgumentNullException in the string overload.
            if (tableValue.Key == null)
                throw new FactoryException("tableValue is null!");
            return CreateBooleanOption(selectionTypeId, tableColumn.Value as string, tableValue.Value as string);
        }

        /// <summary>
        /// Empty names are rejected as well as null ones, and both raise ArgumentNullException.
        /// </summary>
        public static DeviceFamily CreateDeviceFamily(string familyName)
        {
            if (string.IsNullOrEmpty(familyName))
                throw new ArgumentNullException(nameof(familyName));
            return new DeviceFamily(familyName);
        }

        public static DeviceFamily CreateDeviceFamily(params KeyValuePair<string, object>[] properties)
        {
            // The "Name" entry must be present. A non-string value turns into null and is rejected
            // by the string overload.
            var name = properties.SingleOrDefault(kvp => kvp.Key == "Name");
            if(name.Key == null)
                throw new FactoryException("Name is null!");
            return CreateDeviceFamily(name.Value as string);
        }

        public override IEdge CreateEdge()
        {
            return new IdentifiableAssociation();
        }

        /// <summary>
        /// ServiceLocator.Current must already be configured with an IFeatureService when this is
        /// called, because the graph receives that service at construction.
        /// </summary>
        public override IGraph CreateGraph()
        {
            return new DecisionGraph(ServiceLocator.Current.GetInstance<IFeatureService>());
        }

        public override INode CreateNode()
        {
            return new Node();
        }

        /// <summary>
        /// Unlike the string overload, this path does not route through the empty-string checks, so
        /// TableColumn and OptionType may arrive as null.
        /// </summary>
        public static SelectionCategory CreateSelectionCategory(string selectionTypeId, params KeyValuePair<string, object>[] properties)
        {
            var selectionCategoryType = properties.SingleOrDefault(kvp => kvp.Key == "SelectionCategoryType");
            var tableColumn = properties.SingleOrDefault(kvp => kvp.Key == "TableColumn");
            var cloneable = properties.SingleOrDefault(kvp => kvp.Key == "Cloneable");
            var optionType = properties.SingleOrDefault(kvp => kvp.Key == "OptionType");
            if(selectionCategoryType.Key == null)
                throw new FactoryException("SelectionCategoryTyp ist null!");
            // The presence of a "Cloneable" key, not its value, decides between the five-argument
            // and four-argument constructors. For example, Cloneable=null still chooses the
            // five-argument form.
            if (cloneable.Key != null)
                return new SelectionCategory(selectionTypeId, selectionCategoryType.Value as string, tableColumn.Value as string, optionType.Value as string, cloneable.Value as string);
            return new SelectionCategory(selectionTypeId, selectionCategoryType.Value as string, tableColumn.Value as string, optionType.Value as string);
        }

        public static SelectionCategory CreateSelectionCategory(string selectionTypeId, string selectionCategoryType, string tableColumn, string optionType)
        {
            if (string.IsNullOrEmpty(selectionCategoryType))
                throw new ArgumentNullException(nameof(selectionCategoryType));
            // An empty or null optionType selects the three-argument constructor, so the option
            // type is left to that constructor.
            if (string.IsNullOrEmpty(optionType))
                return new SelectionCategory(selectionTypeId, selectionCategoryType, tableColumn);
            return new SelectionCategory(selectionTypeId, selectionCategoryType, tableColumn, optionType);
        }

        public static SelectionGroup CreateSelectionGroup(string selectionTypeId, params KeyValuePair<string, object>[] properties)
        {
            if (selectionTypeId == null)
                throw new ArgumentNullException(nameof(selectionTypeId));
            // A missing "SelectionGroupType" entry is not an error here and reaches the
            // SelectionGroup constructor as null.
            var selectionGroupType = properties.SingleOrDefault(kvp => kvp.Key == "SelectionGroupType");
            return CreateSelectionGroup(selectionTypeId, selectionGroupType.Value as string);
        }

        public static SelectionGroup CreateSelectionGroup(string selectionTypeId, string selectionGroupType)
        {
            return new SelectionGroup(selectionTypeId, selectionGroupType);
        }

        public static SearchOption CreateSearchOption(string selectionTypeId)
        {
            if (selectionTypeId == null)
                throw new ArgumentNullException(nameof(selectionTypeId));
            return new SearchOption(selectionTypeId);
        }

        public static SpinnerOption CreateSpinnerOption(string selectionTypeId, string tableColumn, string tableValue, string min, string max, string valueCondition, string stepSize, string decimalPlace)
        {
            if (selectionTypeId == null)
                throw new ArgumentNullException(nameof(selectionTypeId));
            if (tableColumn == null)
                throw new ArgumentNullException(nameof(tableColumn));
            // A null tableValue is replaced by an empty string, while tableColumn, min and max are
            // mandatory. valueCondition and stepSize are passed through unchecked.
            if (tableValue == null)
                tableValue = String.Empty;
            if (min == null)
                throw new ArgumentNullException(nameof(min));
            if (max == null)
                throw new ArgumentNullException(nameof(max));
            
            // Convert.ToInt32 turns "2" into 2 and a null string into 0. A non-numeric string such
            // as "two" throws FormatException.
            return new SpinnerOption(selectionTypeId, tableColumn, tableValue, min, max, valueCondition, stepSize, Convert.ToInt32(decimalPlace));
        }

        /// <summary>
        /// Every entry is optional at this stage, and missing ones become null. The required checks
        /// and the tableValue default are applied by the string overload.
        /// </summary>
        public static SpinnerOption CreateSpinnerOption(string selectionTypeId, params KeyValuePair<string, object>[] properties)
        {
            var tableColumn = properties.SingleOrDefault(kvp => kvp.Key == "TableColumn");
            var tableValue = properties.SingleOrDefault(kvp => kvp.Key == "TableValue");
            var min = properties.SingleOrDefault(kvp => kvp.Key == "Min");
            var max = properties.SingleOrDefault(kvp => kvp.Key == "Max");
            var valueCondition = properties.SingleOrDefault(kvp => kvp.Key == "ValueCondition");
            var stepSize = properties.SingleOrDefault(kvp => kvp.Key == "StepSize");
            var decimalPlace = properties.SingleOrDefault(kvp => kvp.Key == "DecimalPlace");
            return CreateSpinnerOption(selectionTypeId, tableColumn.Value as string, tableValue.Value as string, min.Value as string, max.Value as string,
                valueCondition.Value as string, stepSize.Value as string, decimalPlace.Value as string);
        }

        /// <summary>
        /// Reachable only through CreateNode with Type "ListOption". The third constructor argument
        /// is always an empty string.
        /// </summary>
        private static ListOption CreateListOption(string selectionTypeId, params KeyValuePair<string, object>[] properties)
        {
            var tableColumn = properties.SingleOrDefault(kvp => kvp.Key == "TableColumn");

            return new ListOption(selectionTypeId, tableColumn.Value as string, "");
        }



        /// <summary>
        /// Entry point used by the base GraphFactory contract. Both "SelectionTypeId" and "Type"
        /// must be present, or FactoryException is raised.
        /// </summary>
        public override INode CreateNode(params KeyValuePair<string, object>[] args)
        {
            if (args == null)
                throw new ArgumentNullException(nameof(args));
            var selectionTypeId = args.SingleOrDefault(kvp => kvp.Key == "SelectionTypeId");
            if (selectionTypeId.Key == null)
                throw new FactoryException("selectionTypeId ist null!");

            var type = args.SingleOrDefault(kvp => kvp.Key == "Type");
            if (type.Key == null)
                throw new FactoryException("Type ist null!");
            INode node = null;
            // A Type value that is not a string becomes null and falls through to the default
            // branch.
            switch (type.Value as string)
            {
                case "BooleanOption":
                    node = CreateBooleanOption(selectionTypeId.Value as string, args);
                    break;
                case "DeviceFamily":
                    node = CreateDeviceFamily(args);
                    break;
                case "SelectionCategory":
                    node = CreateSelectionCategory(selectionTypeId.Value as string, args);
                    break;
                case "SelectionGroup":
                    node = CreateSelectionGroup(selectionTypeId.Value as string, args);
                    break;
                case "SearchOption":
                    node = CreateSearchOption(selectionTypeId.Value as string);
                    break;
                case "SpinnerOption":
                    node = CreateSpinnerOption(selectionTypeId.Value as string, args);
                    break;
                case "ListOption":
                    node = CreateListOption(selectionTypeId.Value as string, args);
                    break;
                // An unrecognised type name ends up here, and the type string is carried as the
                // exception message.
                default:
                    throw new NotImplementedException(type.Value as string);
            }

            // All pairs are written, including "Type" and "SelectionTypeId", after the creator has
            // run.
            foreach (var arg in args)
                node[arg.Key] = arg.Value;
            return node;
        }

        /// <summary>
        /// Dictionary keys are unique, so the SingleOrDefault lookups downstream cannot hit the
        /// duplicate-key exception on this path.
        /// </summary>
        public override INode CreateNode(IDictionary<string, object> args)
        {
            return CreateNode(args.ToArray());
        }
        #endregion
    }
}
