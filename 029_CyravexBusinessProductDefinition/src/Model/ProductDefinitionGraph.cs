using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml.Linq;
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Model.AccessoryMatrix;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Exceptions;
using Cyravex.Business.ProductDefinition.Model.Graphics;
using Cyravex.Business.ProductDefinition.Model.Ipc;
using Cyravex.Business.ProductDefinition.Model.Prices;
using Cyravex.Business.ProductDefinition.Model.Dalrilin;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using Cyravex.Logging;
using Cyravex.Shared;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Model
{
    using Condition = Cyravex.Business.ProductDefinition.Model.ConditionedActions.Condition;
    #region ProductDefinitionGraph CTor and Properties
    /// <summary>
    /// 	Represents the graph a <see cref="ProductDefinition"/> is constructed of.
    /// </summary>
    public class ProductDefinitionGraph : XGraph.XGraph, IProductDefinitionGraph
    {
        /// <summary>
        /// 	Initializes a new instance of the <see cref="ProductDefinitionGraph" /> class.
        /// </summary>
        /// <param name="productLevel">Producttype Level</param>
        public ProductDefinitionGraph(ProductLevels productLevel) : base()
        {
            // The level given here is stamped as DefinedIn on every association and input element
            // that the Add helpers below create, so it must be set before anything is added.
            this.ProductLevel = productLevel;
        }

        /// <summary>
        /// 	Returns ProductLevels of Graph
        /// </summary>
        public ProductLevels ProductLevel { get; set; }

        #endregion
        #region Add Methods
        /// <summary>
        /// Adds a number of nodes of type T to a source node. Adding sets the specified parameter as property.
        /// </summary>
        /// <param name="source">
        /// 	The node where the specified targets are to be added to.
        /// </param>
        /// <param name="targets">
        /// 	Nodes to be added to the source.
        /// </param>
        private void Add(IXNode source, IEnumerable<IXNode> targets)
        {
            // The source must already be a node of this graph. Targets are not checked here, and
            // they are linked through the single-edge overload.
            if (!ExistsNode(source))
            {
                throw new ProductDefinitionGraphException("Source node does not exist");
            }

            foreach (var target in targets)
            {
                // Each target gets its own composition DefaultAssociation that is stamped with the
                // current ProductLevel. An empty sequence adds nothing and does not throw.
                Add(source, target, AggregationType.Composition);
            }
        }

        /// <summary>
        /// Adds a number of nodes of type T to a source node. Adding sets the specified parameter as property.
        /// </summary>
        /// <typeparam name="T">
        /// 	The edge type node connection to be added (a DefaultProductDefinitionGraphEdge for example).
        /// </typeparam>
        /// <param name="source">
        /// 	The node where the specified targets are to be added to.
        /// </param>
        /// <param name="targets">
        /// 	Nodes to be added to the source.
        /// </param>
        /// <param name="aggregation">
        /// 	The aggregation type the targets should be added with: Shared or Composition.
        /// </param>
        private void Add<T>(IXNode source, IEnumerable<IXNode> targets, AggregationType aggregation) where T : IXEdge, new()
        {
            // This check runs once before the loop, so a missing source fails before any edge is
            // created.
            if (!ExistsNode(source))
            {
                throw new ProductDefinitionGraphException("Source node does not exist");
            }

            foreach (var target in targets)
            {
                // A fresh edge of type T is created per target, so no edge instance is ever shared
                // between two targets.
                T edge = new T();

                edge.Source = source;
                edge.Target = target;

                // Aggregation can only be set on XEdge subtypes. Other IXEdge implementations keep
                // whatever aggregation their constructor gives them.
                if (edge is XEdge edgeToAggregate)
                {
                    edgeToAggregate.Aggregation = aggregation;
                }

                // Only identifiable associations carry DefinedIn. Other edge types are added
                // without a level.
                if (edge is IdentifiableAssociation identifiableAssociation)
                {
                    identifiableAssociation.DefinedIn = ProductLevel;
                }

                Add(source, target, edge);
            }
        }

        /// <summary>
        /// Adds a node to a source node. Adding sets the specified parameter as property.
        /// </summary>
        /// <param name="source">
        /// 	The node where the specified target is to be added to.
        /// </param>
        /// <param name="target">
        /// 	Node to be added to the source.
        /// </param>
        /// <param name="aggregation">
        /// 	The aggregation type the target should be added with: Shared or Composition.
        /// </param>
        private void Add(IXNode source, IXNode target, AggregationType aggregation)
        {
            if (!ExistsNode(source))
            {
                throw new ProductDefinitionGraphException("Source node does not exist");
            }

            // The target element is stamped with the level it was added in, even when it already
            // existed in the graph.
            if (target is InputElement inputElement)
            {
                inputElement.DefinedIn = ProductLevel;
            }
            // The edge is added to the graph as a node object that carries its own Source and
            // Target, so no separate edge registration is done here.
            DefaultAssociation defaultAssociation = new DefaultAssociation { Source = source, Target = target, Aggregation = aggregation, DefinedIn = ProductLevel };

            AddEdge(defaultAssociation);
        }

        /// <summary>
        /// Adds a node of type T to a source node. Adding sets the specified parameter as property.
        /// </summary>
        /// <typeparam name="T">
        /// 	The edge type node connection to be added (a DefaultProductDefinitionGraphEdge for example).
        /// </typeparam>
        /// <param name="source">
        /// 	The node where the specified target is to be added to.
        /// </param>
        /// <param name="target">
        /// 	Node to be added to the source.
        /// </param>
        /// <param name="aggregation">
        /// 	The aggregation type the target should be added with: Shared or Composition.
        /// </param>
        private void Add<T>(IXNode source, IXNode target, AggregationType aggregation) where T : XEdge, new()
        {
            if (!ExistsNode(source))
            {
                throw new ProductDefinitionGraphException("Source node does not exist");
            }

            // Aggregation and DefinedIn are set before Source and Target, so the edge is complete
            // when AddNode receives it.
            T newEdge = new T();
            newEdge.Aggregation = aggregation;

            if (newEdge is IdentifiableAssociation identifiableAssociation)
            {
                identifiableAssociation.DefinedIn = ProductLevel;
            }

            if (target is InputElement inputElement)
            {
                inputElement.DefinedIn = ProductLevel;
            }

            newEdge.Source = source;
            newEdge.Target = target;

            // Only the edge is added. The target is reached through the edge's Target, as in the
            // other Add overloads.
            AddEdge(newEdge);
        }

        /// <summary>
        /// Adds a node edge to a source and target node. Adding sets the specified parameter as property.
        /// </summary>
        /// <typeparam name="T">
        /// 	The edge type node connection to be added (a DefaultProductDefinitionGraphEdge for example).
        /// </typeparam>
        /// <param name="source">
        /// 	The node where the specified target is to be added to.
        /// </param>
        /// <param name="target">
        /// 	Node to be added to the source.
        /// </param>
        /// <param name="edge">The edge conntecting source and target.</param>
        private void Add<T>(IXNode source, IXNode target, T edge) where T : IXEdge
        {
            // Any Source or Target already set on the edge is overwritten with the given nodes.
            edge.Source = source;
            edge.Target = target;

            if (edge is IdentifiableAssociation identifiableAssociation)
            {
                identifiableAssociation.DefinedIn = ProductLevel;
            }

            // The target's DefinedIn is stamped after the edge is added, unlike the other
            // overloads, which stamp it first.
            AddEdge(edge);

            if (target is InputElement inputElement)
            {
                inputElement.DefinedIn = ProductLevel;
            }
        }
        /// <summary>
        /// Adds the action expression to the condition.
        /// </summary>
        /// <param name="conditionedAction">The Action to extend</param>
        /// <param name="actionExpression">The ActionExpression(s)</param>
        public void AddActionExpressions(ConditionedAction conditionedAction, params ActionExpression[] actionExpression)
        {
            // Each expression gets its own composition ActionAssociation from the action. An empty
            // params array adds nothing.
            foreach (ActionExpression action in actionExpression)
            {
                Add<ActionAssociation>(conditionedAction, action, AggregationType.Composition);
            }
        }

        /// <summary>
        /// Adds an article to the product definition using the provided parent and articles.
        /// </summary>
        /// <param name="parent">The parent <see cref="InputElement"/> to which the articles will be added.</param>
        /// <param name="articles">An array of <see cref="Article"/> objects to be added to the parent.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="articles"/> is <see langword="null"/>.</exception>
        /// <exception cref="ProductDefinitionGraphException">Thrown the parent node does not exist</exception>
        public void AddArticle(InputElement parent, params Article.Article[] articles)
        {
            // The null check on the array comes first, so a null array throws
            // ArgumentNullException even when the parent is missing.
            ArgumentNullException.ThrowIfNull(articles, nameof(articles));

            if (!ExistsNode(parent))
            {
                throw new ProductDefinitionGraphException("parent node does not exist");
            }

            Add(parent, articles);
        }

        public void AddArticleGroup(ArticleGroup articleGroup)
        {
            ArgumentNullException.ThrowIfNull(articleGroup, nameof(articleGroup));

            // The article group always hangs under the graph's ProductDefinition. If none exists,
            // the ExistsNode check below throws.
            ProductDefinition parent = GetProductDefinition();

            if (!ExistsNode(parent))
            {
                throw new ProductDefinitionGraphException("productDefinition node does not exist");
            }

            Add<IdentifiableAssociation>(parent, articleGroup, AggregationType.Composition);
        }

        /// <summary>
        /// Adds an article to the product definition using the provided parent, module, accessory and associated value name.
        /// </summary>
        /// <param name="moduleMapping">The module mapping article.</param>
        /// <param name="accessoryMapping">The accessory mapping article.</param>
        /// <param name="associatedName">The name of the associated value for the mapping connection.</param>
        public void AddArticleMappingConnection(ArticleMapping moduleMapping, ArticleMapping accessoryMapping, string associatedName)
        {
            // This connection always gets DefinedIn ProductType, whatever ProductLevel this graph
            // has. It also skips the module/accessory type check done in
            // AddAssociationBetweenArticleMappings.
            ArticleMappingConnection mappingConnection = new ArticleMappingConnection
            {
                Source = moduleMapping,
                Target = accessoryMapping,
                DefinedIn = ProductLevels.ProductType,
                AssociatedValueName = associatedName
            };

            // The edge is attached through NodeHelper rather than AddNode.
            NodeHelper.AddEdge(mappingConnection);
        }

        /// <summary>
        /// Adds an <see cref="ArticleMappingContainer"/> to the product definition.
        /// </summary>
        /// <param name="articleMappingContainer">The <see cref="ArticleMappingContainer"/> to be added.</param>
        public void AddArticleMappingContainer(ArticleMappingContainer articleMappingContainer)
        {
            // The container is composed under the first ProductDefinition node. A graph without
            // one fails in the Add existence check.
            Add(GetProductDefinition(), articleMappingContainer, AggregationType.Composition);
        }

        /// <summary>
        /// Adds the given <paramref name="articleMappings"/> to the specified <paramref name="articleMappingContainer"/>.
        /// </summary>
        /// <param name="articleMappingContainer">The container to add the article mappings to.</param>
        /// <param name="articleMappings">One or more article mappings to add.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="articleMappings"/> is <see langword="null"/>.</exception>
        public void AddArticleMappings(ArticleMappingContainer articleMappingContainer, params ArticleMapping[] articleMappings)
        {
            ArgumentNullException.ThrowIfNull(articleMappings, nameof(articleMappings));
            // The mappings array is checked before the container, so with both null the exception
            // names articleMappings.
            ArgumentNullException.ThrowIfNull(articleMappingContainer, nameof(articleMappingContainer));

            Add(articleMappingContainer, articleMappings);
        }

        /// <summary>
        /// Adds an <see cref="ArticleOption"/> to the product definition.
        /// </summary>
        /// <param name="option">The <see cref="ArticleOption"/> to add.</param>
        /// <param name="articles">The <see cref="Article"/> and <see cref="ArticleOptionValue"/> associated with the option.</param>
        /// <returns>None.</returns>
        public void AddArticleOption(ArticleOption option, params Tuple<Article.Article, ArticleOptionValue>[] articles)
        {
            // Each pair becomes option -> value (composition) and value -> article (shared
            // CountAssociation). The article is shared, so one article can be reached from several
            // values.
            foreach (Tuple<Article.Article, ArticleOptionValue> pair in articles)
            {
                DefaultAssociation association = new DefaultAssociation { Source = option, Target = pair.Item2, Aggregation = AggregationType.Composition, DefinedIn = ProductLevel };
                CountAssociation countAssociation = new CountAssociation { Source = pair.Item2, Target = pair.Item1, Aggregation = AggregationType.Shared, DefinedIn = ProductLevel };

                // The value node is added first. Then each edge is registered separately on both
                // of its endpoints, because UncheckedAddEdge works on one node at a time.
                InternalAddNode(pair.Item2, false);
                option.UncheckedAddEdge(association);
                pair.Item2.UncheckedAddEdge(association);
                pair.Item2.UncheckedAddEdge(countAssociation);
                // The article is not added as a node here, so it must already be part of the graph
                // for the count edge to be reachable from the graph side.
                pair.Item1.UncheckedAddEdge(countAssociation);
                // This is set after linking so the value is stamped with the current level like
                // every other added element.
                pair.Item2.DefinedIn = ProductLevel;
            }
        }

        /// <summary>
        /// Adds an association between module and accessory article mapping.
        /// </summary>
        /// <param name="module">Module to associate.</param>
        /// <param name="accessory">Accessory to associate.</param>
        /// <param name="associatedName">Additional name of the association.</param>
        public void AddAssociationBetweenArticleMappings(ArticleMapping module, ArticleMapping accessory, string associatedName = null)
        {
            ArgumentNullException.ThrowIfNull(module, nameof(module));
            ArgumentNullException.ThrowIfNull(accessory, nameof(accessory));

            // Connections only run from a module mapping (M) to an accessory mapping (A). The
            // reverse direction or two mappings of the same kind throw.
            if (module.ArticleMappingType != ArticleMappingType.M || accessory.ArticleMappingType != ArticleMappingType.A)
            {
                throw new InvalidOperationException("Edge kann only exists between ModuleMapping and AccessoryMapping.");
            }

            ArticleMappingConnection articleMappingConnection = new ArticleMappingConnection
            {
                DefinedIn = ProductLevel,
                Source = module,
                Target = accessory,
                AssociatedValueName = associatedName
            };

            // associatedName may be null. GetAttachedAccessoryMappings treats a connection with an
            // empty name as matching any requested name.
            AddEdge(articleMappingConnection);
        }

        [Obsolete("Diese Funktion ist veraltet und wird demnächst durch eine Merge Funktion ersetzt")]
        public void AddClonedSubGraph(IXGraph clonedGraph, IXEdge edge)
        {
            ArgumentNullException.ThrowIfNull(clonedGraph, nameof(clonedGraph));
            // The concrete XGraph type is needed further down to reach the cloned graph's Edges.
            if (!(clonedGraph is XGraph.XGraph))
            {
                throw new ProductDefinitionGraphException("subgraph is not of type XGraph");
            }

            ArgumentNullException.ThrowIfNull(edge, nameof(edge));

            // Only the first root of the cloned graph is attached. A cloned graph without roots
            // leaves the edge unchanged.
            IXNode clonedRoot = clonedGraph.RootNodes.FirstOrDefault();

            if (clonedRoot == null)
            {
                return;
            }

            // Neue Ids für alle Nodes, Edges
            foreach (var node in clonedGraph.Nodes.Where(node => Nodes.All(n => n != node)))
            {
                node.Id = KeyGenerator.GenerateKey();
            }

            // The list is copied first so that edges can be changed while they are being
            // enumerated.
            foreach (var clonedEdge in ((XGraph.XGraph)clonedGraph).Edges.ToList())
            {
                if (Edges.FirstOrDefault(edge1 => edge1 == clonedEdge) == null)
                {
                    clonedEdge.Id = KeyGenerator.GenerateKey();
                }
            }

            // The cloned subgraph is hooked in only by retargeting the given edge to its root. Its
            // nodes are not added to this graph here.
            edge.Target = clonedRoot;
        }

        public void AddConditionedAction(ConditionedAction conditionedAction, ConditionedActionGroup parentGroup)
        {
            // The action is composed under the group. No MappingMode check is made here, unlike
            // the overload that adds under the ProductDefinition.
            Add<IdentifiableAssociation>(parentGroup, conditionedAction, AggregationType.Composition);
        }

        public void AddConditionedAction(ConditionedAction conditionedAction)
        {
            if (null == conditionedAction)
            {
                throw new NullReferenceException("Conditioned MergeAction required");
            }
            // An action with MappingMode.None is refused at the top level.
            if (conditionedAction.MappingMode == MappingMode.None)
            {
                throw new ProductDefinitionGraphException("ConditionedAction with MappingMode.None cannot be added to graph");
            }

            ProductDefinition parent = GetProductDefinition();
            Add<IdentifiableAssociation>(parent, conditionedAction, AggregationType.Composition);
        }

        public void AddConditionedActionGroup(ConditionedActionGroup parentGroup, ConditionedActionGroup conditionedActionGroup)
        {
            Add<IdentifiableAssociation>(parentGroup, conditionedActionGroup, AggregationType.Composition);
        }

        public void AddConditionedActionGroup(ConditionedActionGroup groupToAdd)
        {
            ProductDefinition productDefinition = GetProductDefinition();
            Add<IdentifiableAssociation>(productDefinition, groupToAdd, AggregationType.Composition);
        }
        /// <summary>
        /// Adds an expression to an logical operator.
        /// </summary>
        /// <param name="logicalOperator">The logical operator the expression is to be added to.</param>
        /// <param name="expressions">The expression(s) operator to add.</param>
        public void AddExpressions(LogicalOperator logicalOperator, params ConditionExpression[] expressions)
        {
            // Each expression becomes a composition child of the operator.
            Add(logicalOperator, expressions);
        }

        /// <summary>
        /// Adds the graphic to the the productDefinition.
        /// </summary>
        /// <param name="productDefinition">The product definition the graphic is to be added to.</param>
        /// <param name="graphics">The graphic(s) added to the product definition.</param>
        /// <exception cref="ArgumentNullException"><paramref name="graphics"/> is null.</exception>
        public void AddGraphic(ProductDefinition productDefinition, params Graphic[] graphics)
        {
            ArgumentNullException.ThrowIfNull(graphics, nameof(graphics));
            ArgumentNullException.ThrowIfNull(productDefinition, nameof(productDefinition));

            // The product definition must already be in the graph. Graphics are then composed
            // under it.
            if (!ExistsNode(productDefinition))
            {
                throw new ProductDefinitionGraphException("productDefinition node does not exist");
            }

            Add(productDefinition, graphics);
        }

        /// <summary>
        /// Adds a graphic to a graphicOption.
        /// </summary>
        /// <param name="option">The graphicOption the graphic is to be added to.</param>
        /// <param name="graphic">The graphic to be added to the graphicOption.</param>
        /// <exception cref="ArgumentNullException"><paramref name="option"/> or <paramref name="graphic"/> is null.</exception>
        public void AddGraphic(Option option, Graphic graphic)
        {
            ArgumentNullException.ThrowIfNull(option, nameof(option));
            ArgumentNullException.ThrowIfNull(graphic, nameof(graphic));

            // Shared aggregation, so the graphic stays owned by the product definition and only
            // gets referenced by the option.
            Add(option, graphic, AggregationType.Shared);
        }

        /// <summary>
        /// Adds graphic areas to a graphicOption.
        /// </summary>
        /// <param name="option">The graphicOption the graphicAreas are to be added to.</param>
        /// <param name="graphicAreas">The graphicAreas added to the graphicOption.</param>
        /// <exception cref="ArgumentNullException"><paramref name="option"/> or <paramref name="graphicAreas"/> is null.</exception>
        public void AddGraphicArea(Option option, params GraphicArea[] graphicAreas)
        {
            ArgumentNullException.ThrowIfNull(option, nameof(option));
            ArgumentNullException.ThrowIfNull(graphicAreas, nameof(graphicAreas));

            foreach (var area in graphicAreas)
            {
                // Areas are composition children of the option and are removed with
                // DeleteGraphicAreas.
                Add(option, area, AggregationType.Composition);
            }
        }

        /// <summary>
        /// Adds a ipc properties node to a ipc product type group node.
        /// </summary>
        /// <param name="ipcProductTypeGroup">The ipcProductTypeGroup node.</param>
        /// <param name="ipcProperties">The IpcProperties node. to add.</param>
        /// <returns>None.</returns>
        public void AddIpcProperties(Group ipcProductTypeGroup, IpcProperties ipcProperties)
        {
            // IPC properties are only allowed under groups flagged as product types.
            if (!ipcProductTypeGroup.ProductType)
            {
                throw new ProductDefinitionGraphException("Destination group must be a product type");
            }

            Add<IpcAssociation>(ipcProductTypeGroup, ipcProperties, AggregationType.Composition);
        }

        /// <summary>
        /// Adds an logical operator to an action.
        /// </summary>
        /// <param name="action">The action the logical operator is to be added to.</param>
        /// <param name="operator">The logical operator to add.</param>
        public void AddLogicalOperator(ConditionedAction action, LogicalOperator @operator)
        {
            // The operator hangs under the action through a Condition edge.
            // GetLogicalOperator(ConditionedAction) returns only the first one found.
            Add<Condition>(action, @operator, AggregationType.Composition);
        }

        /// <summary>
        /// Adds an logical operators to a logical operator.
        /// </summary>
        /// <param name="logicalOperator">The logical operator the logical operators are to be added to.</param>
        /// <param name="operators">The logical operator(s) to add.</param>
        public void AddLogicalOperators(LogicalOperator logicalOperator, params LogicalOperator[] operators)
        {
            Add(logicalOperator, operators);
        }

        /// <summary>
        /// The mapping group is the edge source and must be a mapping group. The target must be a
        /// non-mapping product-type group. groupToConnect is dereferenced without a null check.
        /// </summary>
        public void AddMappingConnection(Group mappingGroup, Group groupToConnect, MappingAssociationModes mode)
        {
            if (mappingGroup == null)
            {
                throw new ArgumentException("MappingGroup can't be null");
            }
            if (!mappingGroup.IsMapping)
            {
                throw new ArgumentException("The group have to be Mapping Group", nameof(mappingGroup));
            }
            if (groupToConnect.IsMapping)
            {
                throw new ArgumentException("Group to connect can't be a mapping Group");
            }

            if (!groupToConnect.ProductType)
            {
                throw new ArgumentException("Group to connect have to be a ProductType Group");
            }

            // There is at most one MappingAssociation per mode on a mapping group. An existing one
            // is retargeted instead of adding a second.
            MappingAssociation existingAssociation =
                mappingGroup.Edges.OfType<MappingAssociation>()
                    .FirstOrDefault(edge => edge.MappingAssociationMode == mode);

            if (existingAssociation != null)
            {
                XGraphHelper.ReplaceEdgeTarget(this, existingAssociation, groupToConnect);
                return;
            }

            // Shared aggregation, so the connected product type group is only referenced and not
            // owned by the mapping group.
            MappingAssociation newMappingAssociation = new MappingAssociation(mode) { Aggregation = AggregationType.Shared };

            Add(mappingGroup, groupToConnect, newMappingAssociation);

        }

        /// <summary>
        /// Adds the given networkInterfaces to the given parent node.
        /// </summary>
        /// <param name="parent">The parent node the networkInterfaces are added to.</param>
        /// <param name="networkInterfaces">The networkInterfaces to add to the parent node.</param>
        /// <returns>None.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="networkInterfaces"/> is null.</exception>
        public void AddNetworkInterface(DeliveryElement parent, params NetworkInterface[] networkInterfaces)
        {
            ArgumentNullException.ThrowIfNull(networkInterfaces, nameof(networkInterfaces));

            if (!ExistsNode(parent))
            {
                throw new ProductDefinitionGraphException("parent node does not exist");
            }

            // The null check on the array runs before the parent check.
            Add<IdentifiableAssociation>(parent, networkInterfaces, AggregationType.Composition);
        }

        /// <summary>
        /// Adds the given networkPorts to the given parent node.
        /// </summary>
        /// <param name="parent">The parent node the ports are added to.</param>
        /// <param name="networkPorts">The networkPorts to add to the parent node.</param>
        /// <exception cref="ArgumentNullException"><paramref name="networkPorts"/> is null.</exception>
        public void AddNetworkPort(NetworkInterface parent, params NetworkPort[] networkPorts)
        {
            ArgumentNullException.ThrowIfNull(networkPorts, nameof(networkPorts));

            if (!ExistsNode(parent))
            {
                throw new ProductDefinitionGraphException("parent node does not exist");
            }

            Add<IdentifiableAssociation>(parent, networkPorts, AggregationType.Composition);
        }

        /// <summary>
        /// Adds the given expressions to the given operator.
        /// </summary>
        /// <param name="leftOperand">The leftoperand of the expression the rightOperands are added to.</param>
        /// <param name="rightOperands">The rightOperands to add to the other operand.</param>
        public void AddOperandsToExpression(Operand leftOperand, IEnumerable<Operand> rightOperands)
        {
            ArgumentNullException.ThrowIfNull(leftOperand, nameof(leftOperand));
            ArgumentNullException.ThrowIfNull(rightOperands, nameof(rightOperands));

            // Each operand edge brings its own Source and Target. They are re-applied and the edge
            // is stamped with the current level.
            Add(leftOperand.Source, leftOperand.Target, leftOperand);

            foreach (var operand in rightOperands)
            {
                Add(operand.Source, operand.Target, operand);
            }
        }

        /// <summary>
        /// Adds an option to an expression.
        /// </summary>
        /// <param name="expression">The expression the option is to be added to.</param>
        /// <param name="option">The option to add.</param>
        public void AddOption(Expression expression, Option option)
        {
            // The option is linked as an Operand edge with composition aggregation.
            Add<Operand>(expression, option, AggregationType.Composition);
        }

        /// <summary>
        /// Adds the specified option(s) to the group.
        /// </summary>
        /// <param name="group">The group the option(s) is to be added to.</param>
        /// <param name="options">The option(s) to add.</param>
        public void AddOptions(Group group, params Option[] options)
        {
            Add(group, options);
        }

        /// <summary>
        /// Adds the specified option(s) to the group.
        /// </summary>
        /// <param name="group">The group the option(s) is to be added to.</param>
        /// <param name="options">The option(s) to add.</param>
        public void AddOptions(Group group, IEnumerable<Option> options)
        {
            Add(group, options);
        }

        /// <summary>
        /// Adds the specified option values to the option.
        /// </summary>
        /// <param name="option">The option the value(s) are added to.</param>
        /// <param name="values">The value(s) to add.</param>
        public void AddOptionValues(OptionList option, IEnumerable<OptionListValue> values)
        {
            // Each value becomes a composition child of the option list.
            Add(option, values);
        }

        /// <summary>
        /// Adds a preConfiguredIpc to an ipcproperties.
        /// </summary>
        /// <param name="ipcProperties">The ipcproperties node the preConfiguredIpc node is added to.</param>
        /// <param name="preConfiguredIpc">The preConfiguredIpc node to add.</param>
        public void AddPreConfiguredIpc(IpcProperties ipcProperties, PreConfiguredIpc preConfiguredIpc)
        {
            Add<IpcAssociation>(ipcProperties, preConfiguredIpc, AggregationType.Composition);
        }

        public void AddPrice(DeliveryElement targetElement, Price price)
        {
            // Prices are composed under the element through an IpcAssociation.
            Add<IpcAssociation>(targetElement, price, AggregationType.Composition);
        }

        public void AddPriceGroup(PriceGroup priceGroup)
        {
            Add<IpcAssociation>(GetProductDefinition(), priceGroup, AggregationType.Composition);
        }

        public void AddPriceOperation(DeliveryElement sourceElement, DeliveryElement targetElement, PriceOperation priceOp, PriceType priceType)
        {
            // The operation and price type are carried on a shared edge from source element to
            // target element.
            PriceOperationAssociation priceOperationAssociation = new PriceOperationAssociation(priceOp, priceType) { Aggregation = AggregationType.Shared };
            Add(sourceElement, targetElement, priceOperationAssociation);
        }

        /// <summary>
        /// Adds the specified productDefinition - defaultGroup combination to the graph.
        /// </summary>
        /// <param name="productDefinition">The productDefinition the default group is to be associated with.</param>
        /// /// <param name="defaultGroup">The default group to be added to the graph.</param>
        public void AddProductDefinition(ProductDefinition productDefinition, Group defaultGroup)
        {
            // The default group is composed under the product definition. The product definition
            // itself must already exist (see AddProductDefinition(ProductDefinition)).
            Add(productDefinition, defaultGroup, AggregationType.Composition);
        }

        /// <summary>
        /// Adds the specified product definition to the graph.
        /// </summary>
        /// <param name="productDefinition">The product definition to be added to the graph.</param>
        public void AddProductDefinition(ProductDefinition productDefinition)
        {
            // The product definition is a root node. GetProductDefinition later returns the first
            // ProductDefinition node.
            AddRootNode(productDefinition);
        }

        public void AddSelectedProductType(ProductDefinition productDefinition, Group selectedProductType)
        {
            // Any previous selection is removed first, so at most one
            // SelectedProductTypeAssociation exists. GetSelectedProductType reads only the first
            // one.
            DeleteSelectedProductType();

            SelectedProductTypeAssociation association = new SelectedProductTypeAssociation { Aggregation = AggregationType.Shared, IsSelected = true };

            Add(productDefinition, selectedProductType, association);
        }

        public void AddSlotType(SlotType parentSlotType, SlotType newSlot)
        {
            ArgumentNullException.ThrowIfNull(newSlot, nameof(newSlot));
            ArgumentNullException.ThrowIfNull(parentSlotType, nameof(parentSlotType));

            // The child slot is composed under its parent slot. HasSlotParentSlot later throws if
            // a slot ends up with more than one parent slot.
            Add(parentSlotType, newSlot, AggregationType.Composition);
        }

        public void AddSlotType(SlotType slotType)
        {
            ArgumentNullException.ThrowIfNull(slotType, nameof(slotType));

            // Top-level slot types are composed directly under the product definition.
            // GetAllDirectSlotTypes selects them by that edge.
            Add(GetProductDefinition(), slotType, AggregationType.Composition);
        }

        /// <summary>
        /// Adds subgroups to a group.
        /// </summary>
        /// <param name="group">The group the subgroup(s) are to be added to.</param>
        /// <param name="subGroups">The subgroup(s) to add.</param>
        public void AddSubGroups(Group group, IEnumerable<Group> subGroups)
        {
            Add(group, subGroups);
        }

        /// <summary>
        /// Adds subgroups to a group.
        /// </summary>
        /// <param name="group">The group the subgroup(s) are to be added to.</param>
        /// <param name="subGroups">The subgroup(s) to add.</param>
        public void AddSubGroups(Group group, params Group[] subGroups)
        {
            Add(group, subGroups);
        }

        /// <summary>
        /// Adds subgroups to a group.
        /// </summary>
        /// <param name="productDefinition">The product definition the subgroup(s) are to be added to.</param>
        /// <param name="subGroups">The subgroup(s) to add.</param>
        public void AddSubGroups(ProductDefinition productDefinition, params Group[] subGroups)
        {
            Add(productDefinition, subGroups);
        }

        /// <summary>
        /// Adds subgroups to a group.
        /// </summary>
        /// <param name="group">The group the subgroup(s) are to be added to.</param>
        /// <param name="subGroups">The subgroup(s) to add.</param>
        public void AddTemplateSubGroups(Group group, params Group[] subGroups)
        {
            // These edges are created without aggregation or DefinedIn being set, and are attached
            // through NodeHelper rather than AddNode.
            foreach (var newSubGroup in subGroups)
            {
                TemplateAssociation association = new TemplateAssociation();
                association.Source = group;
                association.Target = newSubGroup;
                NodeHelper.AddEdge(association);
            }
        }

        /// <summary>
        /// Adds subgroups to a <see cref="ProductDefinition"/> 
        /// </summary>
        /// <param name="productDefinition">The productdefinition the subgroup(s) are to be added to.</param>
        /// <param name="subGroups">The subgroup(s) to add.</param>
        public void AddTemplateSubGroups(ProductDefinition productDefinition, params Group[] subGroups)
        {
            // Here template edges are composition edges stamped with the level, unlike the Group
            // overload above.
            Add<TemplateAssociation>(productDefinition, subGroups, AggregationType.Composition);
        }

        /// <summary>
        /// Adds a translated text to a source input element.
        /// </summary>
        /// <param name="sourceElement">The source node the translated text is added to.</param>
        /// <param name="translatedText">The translated text to add.</param>
        /// <returns>None.</returns>
        public void AddTranslatedText(InputElement sourceElement, TranslatedTextElement translatedText)
        {
            Add<IdentifiableAssociation>(sourceElement, translatedText, AggregationType.Composition);
        }

        public void AssignElementToPriceGroup(DeliveryElement targetElement, PriceGroup priceGroup)
        {
            // Shared aggregation, so the price group stays composed under the product definition
            // and is only referenced by the element.
            Add<IpcAssociation>(targetElement, priceGroup, AggregationType.Shared);
        }

        /// <summary>
        /// Clears expression by deleting all not needed operands.
        /// </summary>
        /// <param name="expression">The expression to clear.</param>
        public void ClearExpression(Expression expression)
        {
            // Only shared operand edges are removed. The operand target nodes stay in the graph.
            IEnumerable<Operand> toDelete = GetOutgoingEdges(expression, AggregationType.Shared).OfType<Operand>();

            RemoveEdges(toDelete);
        }

        #endregion

        public override object Clone()
        {

            // The clone is built by a factory with the same ProductLevel, so the copy stamps new
            // elements the same way.
            ProductDefinitionGraphFactory graphFactory = new ProductDefinitionGraphFactory(this.ProductLevel);

            IXGraph subGraph = graphFactory.CreateGraph();
            graphFactory.CloneGraph(this, subGraph);
            return subGraph;
        }

        /// <summary>
        /// Connects the specified mapping to a slot type in the product definition.
        /// </summary>
        /// <param name="mapping">The mapping to connect.</param>
        /// <param name="slotType">The slot type to connect the mapping to.</param>
        /// <exception cref="System.ArgumentNullException">The mapping argument is null.</exception>
        public void ConnectArticleMappingToSlotType(ArticleMapping mapping, SlotType slotType)
        {
            ArgumentNullException.ThrowIfNull(mapping, nameof(mapping));

            // This makes the method idempotent: a second call with the same pair adds nothing.
            if (!IsArticleMappingConnectedToSlotType(mapping, slotType))
            {
                DefaultAssociation association = new DefaultAssociation
                {
                    Source = mapping,
                    Target = slotType,
                    DefinedIn = ProductLevels.ProductType,
                    Aggregation = AggregationType.Shared,
                    Type = "IdentifiableAssociation"
                };

                // The connection is a shared edge from the mapping to the slot and is always
                // defined at ProductType level.
                NodeHelper.AddEdge(association);
            }
        }

        /// <summary>
        /// Creates a new slot types association if it doesn't already exist.
        /// </summary>
        /// <param name="mapping">The article mapping.</param>
        /// <param name="slot">The slot type.</param>
        /// <param name="name">The name.</param>
        /// <param name="sorting">The sorting order.</param>
        /// <exception cref="ArgumentNullException">Thrown when the mapping or slot is null.</exception>
        public void CreateNewSlotTypesAssociationIfNotExists(ArticleMapping mapping, SlotType slot, string name, int sorting, GeometryData data)
        {
            ArgumentNullException.ThrowIfNull(mapping, nameof(mapping));
            ArgumentNullException.ThrowIfNull(slot, nameof(slot));

            // When a slot association for this mapping already exists, nothing changes, even if
            // name, sorting or geometry differ.
            if (null != GetSlotTypesAssociation(slot, mapping))
            {
                return;
            }

            // data is dereferenced without a check, so a null data throws NullReferenceException
            // after the argument checks pass.
            SlotTypesAssociation slotTypesAssociation = new SlotTypesAssociation(name, sorting, data.LineGeometry)
            {
                Source = mapping,
                Target = slot,
                DefinedIn = ProductLevels.ProductType,
                Aggregation = AggregationType.Shared,
                Type = nameof(SlotTypesAssociation),

                Height = data.Height,
                Width = data.Width,
                X = data.X,
                Y = data.Y
            };

            NodeHelper.AddEdge(slotTypesAssociation);
        }

        /// <summary>
        /// Creates or gets an <see cref="ArticleMappingContainer"/> of the specified type.
        /// </summary>
        /// <param name="type">The type of the <see cref="ArticleMappingContainer"/>.</param>
        /// <returns>An <see cref="ArticleMappingContainer"/> of the specified type.</returns>
        public ArticleMappingContainer CreateOrGetContainer(ArticleMappingContainerType type)
        {
            // There may be at most one container per type. SingleOrDefault throws
            // InvalidOperationException if two exist.
            ArticleMappingContainer container = Nodes.OfType<ArticleMappingContainer>()
                .SingleOrDefault(c => c.ArticleMappingContainerType == type);

            if (container == null)
            {
                // A missing container is created and composed under the product definition, so
                // later calls return this same instance.
                container = new ArticleMappingContainer(nameof(ArticleMappingContainer), type);

                AddArticleMappingContainer(container);
            }
            return container;
        }

        /// <summary>
        /// Creates a new subgraph from an inputelements outgoing graphs.
        /// </summary>
        /// <param name="inputElement">The inputelement where the outgoing graphs are to be found.</param>
        [Obsolete("Methode der GraphFactory verwenden")]
        public IProductDefinitionGraph CreateSubGraphFromOutgoingEdges(InputElement inputElement)
        {
            // The subgraph is built in a new graph at Mapping level, whatever level this graph
            // has.
            return CreateSubGraphFromOutgoingEdges(new ProductDefinitionGraph(ProductLevels.Mapping), inputElement) as IProductDefinitionGraph;
        }

        /// <summary>
        /// Deletes a Article
        /// </summary>
        /// <param name="article">Article to delete.</param>
        /// <returns>void.</returns>
        public void DeleteArticle(Article.Article article)
        {
            ArgumentNullException.ThrowIfNull(article, nameof(article));
            if (!ExistsNode(article))
            {
                throw new GraphException("node does not exist");
            }

            // Removing a node is left to the base graph, including what happens to its edges.
            RemoveNode(article);
        }

        public void DeleteArticleMappingConnection(ArticleMapping moduleMapping, ArticleMapping accessoryMapping, string associatedName)
        {
            // Exactly one connection with this target id and name must exist. Single throws when
            // there is none or more than one.
            NodeHelper.RemoveEdge(moduleMapping.Edges.OfType<ArticleMappingConnection>()
                .Single(e => e.Target.Id == accessoryMapping.Id && e.AssociatedValueName == associatedName), AggregationType.Shared);
        }

        /// <summary>
        /// Deletes all values from an articleoption.
        /// </summary>
        /// <param name="option">The articleoption the values are to be deleted from.</param>
        public void DeleteArticleOptionValues(ArticleOption option)
        {
            // Only composition children are removed. Articles reached through the shared count
            // edges stay.
            IEnumerable<ArticleOptionValue> current = GetNodesFromOutgoingEdges<ArticleOptionValue>(option, AggregationType.Composition);
            RemoveNodes(current);
        }

        /// <summary>
        /// Deletes the given graphic.
        /// </summary>
        /// <param name="graphic">The graphic to delete. Can't be null.</param>
        /// <exception cref="ArgumentNullException"><paramref name="graphic"/> is null.</exception>
        /// <exception cref="GraphException"><paramref name="graphic"/> does not exist in the graph.</exception>
        public void DeleteGraphic(Graphic graphic)
        {
            ArgumentNullException.ThrowIfNull(graphic, nameof(graphic));
            if (!ExistsNode(graphic))
            {
                throw new GraphException("node does not exist");
            }

            RemoveNode(graphic);
        }

        /// <summary>
        /// Deletes the given graphic from the given graphicOption.
        /// </summary>
        /// <param name="graphicOption">The graphicOption the graphic is to be deleted from. Can't be null.</param>
        /// <exception cref="GraphException">
        /// <paramref name="graphicOption"/> does not exist in the graph. or <paramref name="graphicOption"/> has more than on graphic associated.
        /// </exception>
        public void DeleteGraphic(GraphicOption graphicOption)
        {
            ArgumentNullException.ThrowIfNull(graphicOption, nameof(graphicOption));
            if (!ExistsNode(graphicOption))
            {
                throw new GraphException("graphicOption does not exist");
            }

            // An option may point to at most one graphic. Zero graphics returns quietly, and more
            // than one throws before anything is removed.
            List<IXEdge> edges = graphicOption.Edges.Where(edge => edge.Target is Graphic).ToList();
            if (!edges.Any())
            {
                return;
            }

            if (edges.Count > 1)
            {
                throw new GraphException("too many edges between graphic and graphicoption");
            }

            // Only the edge is removed, so the shared graphic node stays in the graph.
            RemoveEdges(edges);
        }

        /// <summary>
        /// Deletes all graphicAreas from a graphicOption.
        /// </summary>
        /// <param name="graphicOption">The graphicOption the graphicAreas are to be deleted from. Can't be null.</param>
        /// <exception cref="GraphException"><paramref name="graphicOption"/> does not exist in the graph.</exception>
        public void DeleteGraphicAreas(GraphicOption graphicOption)
        {
            ArgumentNullException.ThrowIfNull(graphicOption, nameof(graphicOption));
            if (!ExistsNode(graphicOption))
            {
                throw new GraphException("graphicOption does not exist");
            }

            IEnumerable<GraphicArea> areas = GetNodesFromOutgoingEdges<GraphicArea>(graphicOption, AggregationType.Composition);
            RemoveNodes(areas);
        }

        /// <summary>
        /// Deletes the product definition and associated entries from the graph.
        /// </summary>
        public void DeleteProductDefinition()
        {
            ProductDefinition productDefinition = GetProductDefinition();

            // Clear empties the whole graph. A graph without a product definition is left as it
            // is.
            if (productDefinition != null)
            {
                Clear();
            }
        }

        public void DeleteSelectedProductType()
        {
            ProductDefinition productDefinition = GetProductDefinition();

            if (productDefinition == null)
            {
                return;
            }

            // Only shared outgoing edges of the product definition can be selection edges. The
            // selected group itself stays.
            IEnumerable<SelectedProductTypeAssociation> edgesToDelete = GetOutgoingEdges(productDefinition, AggregationType.Shared).OfType<SelectedProductTypeAssociation>();

            RemoveEdges(edgesToDelete);
        }

        /// <summary>
        /// Disconnects the specified mapping from a slot type in the product definition.
        /// </summary>
        /// <param name="mapping">The mapping to disconnect.</param>
        /// <param name="slotType">The slot type to disconnect the mapping from.</param>
        /// <exception cref="System.ArgumentNullException">The mapping argument is null.</exception>
        /// <exception cref="System.ArgumentNullException">The slotType argument is null.</exception>
        public void DisconnectArticleMappingFromSlotType(ArticleMapping mapping, SlotType slotType)
        {
            ArgumentNullException.ThrowIfNull(mapping, nameof(mapping));
            ArgumentNullException.ThrowIfNull(slotType, nameof(slotType));

            if (IsArticleMappingConnectedToSlotType(mapping, slotType))
            {
                // has to remove a edfe without being a part of the specified aggregation.
                NodeHelper.RemoveEdge(mapping.Edges.Single(e => e.Target.Id == slotType.Id), AggregationType.All);
            }
        }

        /// <summary>
        /// Gets the action expressions from an action.
        /// </summary>
        /// <param name="conditionedAction">The action the expression(s) are to be retrieved from.</param>
        /// <returns>The found expressions.</returns>
        public IEnumerable<ActionExpression> GetActionExpressions(ConditionedAction conditionedAction)
        {
            return GetNodesFromOutgoingEdges<ActionExpression>(conditionedAction, AggregationType.Composition);
        }

        /// <summary>
        /// Gets all AccessoryMapping article mappings from all matrices.
        /// </summary>
        /// <returns>ICollection with moduleMappings.</returns>
        public IEnumerable<ArticleMapping> GetAllAccessoryMappingsForContainer(ArticleMappingContainer articleMappingContainer)
        {
            ArgumentNullException.ThrowIfNull(articleMappingContainer, nameof(articleMappingContainer));

            // Only direct composition children of the container are returned. A (accessory) and M
            // (module) split the mappings.
            return articleMappingContainer.GetOutgoingEdges(AggregationType.Composition).Select(edge => edge.Target).OfType<ArticleMapping>()
                .Where(article => article.ArticleMappingType == ArticleMappingType.A);
        }

        /// <summary>
        /// Gets all ArticleMapping objects for a given article MLFB name and mapping type, along with the container type.
        /// </summary>
        /// <param name="articleMlfb">The MLFB name of the article.</param>
        /// <param name="mappingTypeToFind">The mapping type to search for.</param>
        /// <param name="containerType">The container type.</param>
        /// <returns>An IEnumerable of ArticleMapping objects matching the criteria.</returns>
        /// <exception cref="ArgumentNullException">Thrown when the article MLFB name parameter is null.</exception>
        public IEnumerable<ArticleMapping> GetAllArticleMappingsForArticle(string articleMlfb, ArticleMappingType mappingTypeToFind, ArticleMappingContainerType containerType)
        {
            ArgumentNullException.ThrowIfNull(articleMlfb, nameof(articleMlfb));

            // This is a lazy iterator. Nothing, including the exceptions below, happens until it
            // is enumerated.
            IEnumerable<ArticleMapping> articleMappings = Nodes.OfType<ArticleMapping>().Where(am => am.ArticleMappingType == mappingTypeToFind);

            foreach (ArticleMapping articleMapping in articleMappings)
            {
                // A mapping must sit in exactly one container, or Single throws. The regex is
                // built per mapping and matched against the whole MLFB string as a search, not as
                // an anchored match.
                if (GetContainerForArticleMapping(articleMapping).ArticleMappingContainerType == containerType && new System.Text.RegularExpressions.Regex(articleMapping.MlfbRegex).IsMatch(articleMlfb))
                {
                    yield return articleMapping;
                }
            }
        }

        /// <summary>
        /// Gets all directly attached slot types.
        /// </summary>
        /// <returns>Collection of slot types.</returns>
        public IEnumerable<SlotType> GetAllDirectSlotTypes()
        {
            // The product definition is looked up again for each incoming edge. A graph without
            // one throws NullReferenceException on enumeration once any slot has a composition
            // parent.
            return GetAllSlotTypes().Where(slot => slot.GetIncomingEdges(AggregationType.Composition).Any(edge => edge.Source.Id == GetProductDefinition().Id));
        }

        /// <summary>
        /// Gets all existing containers.
        /// </summary>
        /// <param name="articleMappingContainerType">The <see cref="ArticleMappingContainerType"/>.</param>
        /// <returns>All existing containers</returns>
        public IEnumerable<ArticleMappingContainer> GetAllMappingContainers(ArticleMappingContainerType articleMappingContainerType)
        {
            return GetInputElements<ArticleMappingContainer>()
                .Where(container => container.ArticleMappingContainerType == articleMappingContainerType);
        }

        /// <summary>
        /// Gets all ModuleMapping article mappings from all matrices.
        /// </summary>
        /// <param name="articleMappingContainer"></param>
        /// <returns>ICollection with moduleMappings.</returns>
        public IEnumerable<ArticleMapping> GetAllModuleMappingsForContainer(ArticleMappingContainer articleMappingContainer)
        {
            ArgumentNullException.ThrowIfNull(articleMappingContainer, nameof(articleMappingContainer));

            return articleMappingContainer.GetOutgoingEdges(AggregationType.Composition).Select(edge => edge.Target).OfType<ArticleMapping>()
                .Where(article => article.ArticleMappingType == ArticleMappingType.M);
        }

        /// <summary>
        /// Gets all product types.
        /// </summary>
        /// <returns>Collection of groups.</returns>
        public IEnumerable<Group> GetAllProductTypes()
        {
            List<Group> productTypes = new List<Group>();
            ProductDefinition productDefinition = GetProductDefinition();
            if (productDefinition == null)
            {
                return productTypes;
            }

            IEnumerable<Group> subGroups = GetGroupsFromParent(productDefinition);

            foreach (Group group in subGroups)
            {
                // Product types are collected depth-first under each top-level group, with a group
                // listed before its descendants.
                productTypes.AddRange(GetProductTypeGroups(group));
            }

            return productTypes;
        }

        /// <summary>
        /// Returns all slot types association for specific article mapping.
        /// </summary>
        /// <param name="mapping">Mapping is filter here.</param>
        /// <returns>List with slot types associations.</returns>
        public IEnumerable<SlotTypesAssociation> GetAllSlotTypeAssociationsForArticleMapping(ArticleMapping mapping)
        {
            return Edges.OfType<SlotTypesAssociation>().Where(ass => ass.Source.Id == mapping.Id);
        }

        /// <summary>
        /// Gets all slot types attached to slot hierarchy tree.
        /// </summary>
        /// <returns>Collection of slotTypes.</returns>
        public IEnumerable<SlotType> GetAllSlotTypes()
        {
            return Nodes.OfType<SlotType>();
        }

        /// <summary>
        /// Gets all slot types for a specific composite slot.
        /// </summary>
        /// <returns>Collection of slot types.</returns>
        public IEnumerable<SlotType> GetAllSlotTypesForCompositeSlot(SlotType slotType)
        {
            return slotType.GetOutgoingEdges(AggregationType.Composition).Select(e => e.Target).OfType<SlotType>();
        }

        /// <summary>
        /// Gets all sub families.
        /// </summary>
        /// <returns>ICollection of family groups.</returns>
        public IEnumerable<Group> GetAllSubFamilies()
        {
            // All sub-family groups at any depth, ordered by Sorting.
            return Nodes.OfType<Group>().Where(group => group.IsSubFamily).OrderBy(g => g.Sorting);
        }

        /// <summary>
        /// Gets all sub families.
        /// </summary>
        /// <returns>ICollection of family groups.</returns>
        public IEnumerable<Group> GetAllSubFamiliyGroups()
        {
            ProductDefinition productDefinition = GetProductDefinition();
            if (productDefinition == null)
            {
                return Enumerable.Empty<Group>();
            }

            // GetGroupsFromParent returns a List, so this cast succeeds in practice.
            List<Group> groups = GetGroupsFromParent(productDefinition) as List<Group>;
            if (groups == null)
            {
                return new List<Group>();
            }

            // Only the top-level groups and their direct children are searched, two levels in all.
            // Deeper sub-families are not returned.
            return groups.Concat(groups.SelectMany(GetGroupsFromParent)).Where(group => group.IsSubFamily);
        }

        /// <summary>
        /// Gets the article that a given articleOptionValue is mapped onto.
        /// </summary>
        /// <param name="articleOptionValue">The articleOptionValue the article(s) are to be retrieved from.</param>
        /// <returns>The found article or null if none is found.</returns>
        /// <exception cref="Cyravex.Business.ProductDefinition.Model.Exceptions.ProductDefinitionGraphException">Not exactly one Article for one ArticleOptionValue.</exception>
        public Article.Article GetArticle(ArticleOptionValue articleOptionValue)
        {
            // Zero articles gives the graph exception. More than one makes SingleOrDefault throw
            // InvalidOperationException first.
            Article.Article article = GetNodesFromOutgoingEdges<Article.Article>(articleOptionValue, AggregationType.Shared).SingleOrDefault();
            if (null == article)
            {
                throw new ProductDefinitionGraphException("Not exactly one Article for one ArticleOptionValue.");
            }
            return article;
        }

        /// <summary>
        /// Gets the association between an articleOptionValue and an article.
        /// </summary>
        /// <param name="articleOptionValue">The articleOptionValue the association is to be found from.</param>
        /// <returns>The found article.</returns>
        public CountAssociation GetArticleAssociation(ArticleOptionValue articleOptionValue)
        {
            List<CountAssociation> result = articleOptionValue.Edges.Where(edge => edge.Target is Article.Article)
                .OfType<CountAssociation>()
                .ToList();

            // No article gives null, and more than one throws. Unlike GetArticle, missing is not
            // an error here.
            if (result.Count == 0)
            {
                return null;
            }
            else if (result.Count > 1)
            {
                throw new Exception("Too many Articles for one ArticleOptionValue");
            }

            return result.First();
        }

        /// <summary>
        /// Gets the **ordered** associations from an articleOption.
        /// </summary>
        /// <param name="option">The ArticleOption the article associations are to be found from.</param>
        /// <returns>The found associations.</returns>
        public IEnumerable<CountAssociation> GetArticleAssociations(ArticleOption option)
        {
            // The order comes from GetOrderedArticles, so values without exactly one article add
            // no association.
            IEnumerable<Tuple<Article.Article, ArticleOptionValue>> orderedArticles = GetOrderedArticles(option);
            List<CountAssociation> associations = new List<CountAssociation>();

            foreach (Tuple<Article.Article, ArticleOptionValue> set in orderedArticles)
            {
                IEnumerable<CountAssociation> associationsTmp = set.Item2.Edges.Where(edge => edge.Target is Article.Article).OfType<CountAssociation>();

                associations.AddRange(associationsTmp);
            }
            return associations;
        }

        /// <summary>
        /// Gets all articlegroups in the graph.
        /// </summary>
        /// <returns>An IEnumerable of the ArticleGroup.</returns>
        public IEnumerable<ArticleGroup> GetArticleGroups()
        {
            return Nodes.OfType<ArticleGroup>();
        }

        /// <summary>
        /// Gets the articleOption from an articleOptionValue.
        /// </summary>
        /// <param name="optionValue">The articleOptionValue used to find the articleOption.</param>
        /// <returns>The found articleOption.</returns>
        public ArticleOption GetArticleOption(ArticleOptionValue optionValue)
        {
            return this.GetParent<ArticleOption>(optionValue);
        }

        /// <summary>
        /// Gets the associations to an articleOption.
        /// </summary>
        /// <param name="option">The articleOption the association is to go to.</param>
        /// <returns>The found associations.</returns>
        public IEnumerable<DefaultAssociation> GetArticleOptionAssociations(ArticleOption option)
        {
            return option.Edges.Where(edge => edge.Target is ArticleOptionValue).OfType<DefaultAssociation>();
        }

        /// <summary>
        /// Gets all article nodes.
        /// </summary>
        /// <returns>Collection of article nodes.</returns>
        public IEnumerable<Article.Article> GetArticles()
        {
            return Nodes.OfType<Article.Article>();
        }

        /// <summary>
        /// Gets all attached accessory mappings for a module mapping <see cref="ArticleMapping"/>.
        /// </summary>
        /// <param name="moduleMapping">moduleMapping.</param>
        /// <param name="associatedValueName">Name of the connection (associatedValueName) - can be null.</param>
        /// <returns>Collection of accessory mappings.</returns>
        public IEnumerable<ArticleMapping> GetAttachedAccessoryMappings(ArticleMapping moduleMapping, string associatedValueName)
        {
            ArgumentNullException.ThrowIfNull(moduleMapping, nameof(moduleMapping));

            // An empty filter name returns every connection. A connection with an empty name
            // matches any filter. Example: filter "X" returns connections named "X", "" and null,
            // but not "Y".
            return moduleMapping.GetOutgoingEdges(AggregationType.Shared).OfType<ArticleMappingConnection>().
                Where(a => string.IsNullOrEmpty(associatedValueName) || string.IsNullOrEmpty(a.AssociatedValueName) || a.AssociatedValueName == associatedValueName)
                .Select(a => a.Target).OfType<ArticleMapping>().Distinct();
        }

        /// <summary>
        /// Gets the groups a group can have.
        /// </summary>
        /// <param name="group">The group the subgroups are to be found in.</param>
        /// <returns>The found subgroups.</returns>
        public IEnumerable<Group> GetChildrenGroups(Group group)
        {
            return GetNodesFromOutgoingEdges<Group>(group);
        }

        private ConditionedAction GetConditionedAction(ActionExpression actionExpression)
        {
            return this.GetParent<ConditionedAction>(actionExpression);
        }

        private ConditionedAction GetConditionedAction(ConditionExpression conditionExpression)
        {
            LogicalOperator logicOp = GetLogicalOperator(conditionExpression);

            if (null == logicOp)
            {
                return null;
            }

            return GetConditionedAction(logicOp);
        }

        public ConditionedAction GetConditionedAction(LogicalOperator logicalOperator)
        {
            ConditionedAction conditionalAction = null;

            // Operators can nest. If this operator is not owned by an action, the walk goes up
            // through parent operators until one is.
            IXEdge edge = GetIncomingEdges(logicalOperator, AggregationType.Composition).FirstOrDefault(edge => edge.Source is ConditionedAction);

            if (edge != null)
            {
                return edge.Source as ConditionedAction;
            }

            LogicalOperator logicalOperatorParent = GetParentLogicalOperator(logicalOperator);

            if (logicalOperatorParent != null)
            {
                conditionalAction = GetConditionedAction(logicalOperatorParent);
            }
            else
                return null;

            return conditionalAction;

        }

        public ConditionedAction GetConditionedAction(Expression expression)
        {
            if (expression is ActionExpression)
            {
                // Other Expression subtypes have no owning action and give null.
                return this.GetConditionedAction(expression as ActionExpression);
            }

            if (expression is ConditionExpression)
            {
                return this.GetConditionedAction(expression as ConditionExpression);
            }
            return null;
        }

        /// <summary>
        /// Gets the multimappinggroup the conditionedactiongroup is rooted under.
        /// </summary>
        /// <param name="conditionedAction">Action the group the group is to be found from.</param>
        /// <returns>The found group.</returns>
        public ConditionedActionGroup GetConditionedActionGroup(ConditionedAction conditionedAction)
        {
            // A composition edge whose source is a group is the owning edge. Only the first one
            // found is used.
            IXEdge edge = conditionedAction.Edges.FirstOrDefault(edge => edge.Source is ConditionedActionGroup && edge.IsOfAggregation(AggregationType.Composition));

            if (edge != null)
            {
                return edge.Source as ConditionedActionGroup;
            }

            return null;
        }

        /// <summary>
        /// Gets the multimappinggroup the conditionedactiongroup is rooted under.
        /// </summary>
        /// <param name="conditionedActionGroup">Conditionedactiongroup the group the group is to be found from.</param>
        /// <returns>The found group.</returns>
        public ConditionedActionGroup GetConditionedActionGroup(ConditionedActionGroup conditionedActionGroup)
        {
            IXEdge edge = conditionedActionGroup.Edges.FirstOrDefault(edge => edge.Source is ConditionedActionGroup && edge.IsOfAggregation(AggregationType.Composition));

            if (edge != null)
            {
                return edge.Source as ConditionedActionGroup;
            }

            return null;
        }

        public IEnumerable<ConditionedActionGroup> GetConditionedActionGroups(ConditionedActionGroup conditionedActionGroup, GraphSearchLevels graphSearchLevels = GraphSearchLevels.Recursive)
        {
            IEnumerable<ConditionedActionGroup> collection;
            // Recursive uses a breadth-first walk over all outgoing nodes. Otherwise only direct
            // children are checked.
            if (graphSearchLevels == GraphSearchLevels.Recursive)
            {
                collection = Search<IXGraph, IXNode, IXEdge>.BreathFirst.OutgoingNodes((IXGraph)this, conditionedActionGroup).OfType<ConditionedActionGroup>();
            }
            else
            {
                collection = GetNodesFromOutgoingEdges((conditionedActionGroup)).OfType<ConditionedActionGroup>();
            }

            return collection;
        }

        public IEnumerable<ConditionedActionGroup> GetConditionedActionGroups(GraphSearchLevels graphSearchLevels = GraphSearchLevels.Recursive)
        {
            ProductDefinition rootNode = GetProductDefinition();
            IEnumerable<ConditionedActionGroup> collection;
            if (graphSearchLevels == GraphSearchLevels.Recursive)
            {
                // With no product definition, the root is null and the result depends on how the
                // search handles a null start node.
                collection = Search<IXGraph, IXNode, IXEdge>.BreathFirst.OutgoingNodes((IXGraph)this, rootNode).OfType<ConditionedActionGroup>();
            }
            else
            {
                collection = GetNodesFromOutgoingEdges((rootNode)).OfType<ConditionedActionGroup>();
            }

            return collection;
        }

        /// <summary>
        /// Gets the conditioned actions below a conditioned action group.
        /// </summary>
        /// <param name="conditionedActionGroup">The group the conditioned actions are to be found in.</param>
        /// <param name="graphSearchLevels">Whether the search is recursive or only covers the direct children.</param>
        /// <returns>The found conditioned actions.</returns>
        public IEnumerable<ConditionedAction> GetConditionedActions(ConditionedActionGroup conditionedActionGroup, GraphSearchLevels graphSearchLevels = GraphSearchLevels.Recursive)
        {
            IEnumerable<ConditionedAction> collection;
            if (graphSearchLevels == GraphSearchLevels.Recursive)
            {
                collection = Search<IXGraph, IXNode, IXEdge>.BreathFirst.OutgoingNodes((IXGraph)this, conditionedActionGroup).OfType<ConditionedAction>();
            }
            else
            {
                collection = GetNodesFromOutgoingEdges((conditionedActionGroup)).OfType<ConditionedAction>();
            }

            return collection;
        }

        /// <summary>
        /// Gets the conditioned actions below the product definition.
        /// </summary>
        /// <param name="graphSearchLevels">Whether the search is recursive or only covers the direct children.</param>
        /// <returns>The found conditioned actions.</returns>
        public IEnumerable<ConditionedAction> GetConditionedActions(GraphSearchLevels graphSearchLevels = GraphSearchLevels.Recursive)
        {
            ProductDefinition rootNode = GetProductDefinition();
            IEnumerable<ConditionedAction> collection;
            if (graphSearchLevels == GraphSearchLevels.Recursive)
            {
                collection = Search<IXGraph, IXNode, IXEdge>.BreathFirst.OutgoingNodes((IXGraph)this, rootNode).OfType<ConditionedAction>();
            }
            else
            {
                collection = GetNodesFromOutgoingEdges((rootNode)).OfType<ConditionedAction>();
            }

            return collection;
        }

        /// <summary>
        /// This method searches all possible conditionedActions for a specific operand.
        /// </summary>
        /// <param name="operand">This is the filter for the operand.</param>
        /// <returns>A list with conditioneR actions.</returns>
        public IEnumerable<ConditionedAction> GetConditionedActions(InputElement operand)
        {
            List<ConditionedAction> conditionedActions = new List<ConditionedAction>();

            IEnumerable<IXNode> operandList = operand.Edges.Where(edge => edge.Source is ConditionExpression && edge.Target == operand && edge is Operand).Select(edge => edge.Source);

            // Action expressions count only when they also refer to some other group through an
            // operand keyed "Count".
            foreach (IXNode conditionExpression in operand.Edges.Where(edge => edge.Source is ActionExpression && edge.Target == operand && edge is Operand).Select(edge => edge.Source))
            {
                foreach (Operand foundedOperand in GetOperands(conditionExpression as Expression))
                {
                    if (foundedOperand.Target != operand && foundedOperand.Target is Group && foundedOperand.Key == "Count")
                    {
                        //filtert die gefundenen ConditionedActions anhand des Operators
                        ConditionedAction foundedConditionedAction = this.GetParent<ConditionedAction>(conditionExpression);

                        // Actions are only added once from the action-expression part.
                        if (foundedConditionedAction != null && !conditionedActions.Contains(foundedConditionedAction))
                        {
                            conditionedActions.Add(foundedConditionedAction);
                        }
                    }
                }
            }

            List<LogicalOperator> conditionExpressionList = operandList.Select(expression => GetLogicalOperator(expression as ConditionExpression)).Where(logicalOp => logicalOp != null).ToList();

            // Operators are de-duplicated before being resolved, so one operator shared by several
            // expressions is looked up once.
            conditionExpressionList = conditionExpressionList.Distinct().ToList();
            conditionedActions.AddRange(conditionExpressionList.Select(GetConditionedAction).Where(foundedConditionedAction => foundedConditionedAction != null));

            return conditionedActions;
        }

        /// <summary>
        /// All coditioned actions are searched and the cationActions that use the operand are filtered out.
        /// </summary>
        /// <param name="operand">the operand that contained in a conditionedAction</param>
        /// <returns>all conditionedActions that contain the operand</returns>
        public IEnumerable<ConditionedAction> GetConditionedActionsFromInputElement(InputElement operand)
        {
            IEnumerable<IXNode> expressionList = operand.Edges.Where(edge => edge.Source is ConditionExpression && edge.Target == operand && edge is Operand).Select(edge => edge.Source);

            IEnumerable<ConditionedAction> actionExpressionList =
                operand.Edges.Where(edge => edge.Source is ActionExpression && edge.Target == operand && edge is Operand).Select(edge => edge.Source).Select(ae => GetConditionedAction(ae as ActionExpression));

            IEnumerable<LogicalOperator> conditionExpressionList =
                expressionList.Select(expression => GetLogicalOperator(expression as ConditionExpression)).Where(logicalOp => logicalOp != null);
            // Both sources are merged and de-duplicated, and the result is materialized.
            return actionExpressionList.Concat(conditionExpressionList.Select(GetConditionedAction)).Distinct().ToList();
        }

        /// <summary>
        /// Gets the ConditionExpressions from a ConditionedAction.
        /// </summary>
        /// <param name="logicalOperator">The logicaloperator the ConditionExpressions are to be retrieved from.</param>
        /// <returns>The list of ConditionExpressions from a ConditionedAction.</returns>
        public IEnumerable<ConditionExpression> GetConditionExpressions(LogicalOperator logicalOperator)
        {
            return GetNodesFromOutgoingEdges<ConditionExpression>(logicalOperator);
        }

        /// <summary>
        /// Gets the ConditionExpressions from a ConditionedAction.
        /// </summary>
        /// <returns>The list of ConditionExpressions from a ConditionedAction.</returns>
        public IEnumerable<ConditionExpression> GetConditionExpressions(ConditionedAction conditionedAction)
        {
            List<ConditionExpression> conditions = new List<ConditionExpression>();

            LogicalOperator logicalOperator = GetLogicalOperator(conditionedAction);

            // Expressions come from the action's first logical operator and all operators nested
            // under it, at any depth.
            conditions.AddRange(GetConditionExpressionsRecrusive(logicalOperator));

            return conditions;
        }

        private IEnumerable<ConditionExpression> GetConditionExpressionsRecrusive(LogicalOperator logicalOperator)
        {
            List<ConditionExpression> expressionList = new List<ConditionExpression>();

            IEnumerable<ConditionExpression> res = GetConditionExpressions(logicalOperator);

            expressionList.AddRange(res);

            IEnumerable<LogicalOperator> foundedLogicOP = GetLogicalOperators(logicalOperator);

            // Depth-first: the operator's own expressions come before those of its child
            // operators.
            foreach (LogicalOperator logicalOP in foundedLogicOP)
            {
                expressionList.AddRange(GetConditionExpressionsRecrusive(logicalOP));
            }
            return expressionList;
        }

        /// <summary>
        /// Gets the container for a given article mapping.
        /// </summary>
        /// <param name="mapping">The article mapping.</param>
        /// <returns>The container.</returns>
        public ArticleMappingContainer GetContainerForArticleMapping(ArticleMapping mapping)
        {
            ArgumentNullException.ThrowIfNull(mapping, nameof(mapping));

            // Exactly one container must own the mapping through composition. None or several
            // throw.
            return mapping.GetIncomingEdges(AggregationType.Composition).Select(e => e.Source).OfType<ArticleMappingContainer>().Single();
        }

        /// <summary>
        /// Gets a <see cref="Group"/> instance which relates to a given <paramref name="inputElement"/> and originates from a template.
        /// </summary>
        /// <param name="inputElement">An <see cref="InputElement"/> instance to find a copied template group for.</param>
        /// <returns>A <see cref="Group"/> instance which is originates in a template.</returns>
        public Group GetCopiedTemplateGroup(InputElement inputElement)
        {
            // The element itself is returned when it is a group with a template parent. Otherwise
            // the nearest such group among its ancestors is returned.
            if (inputElement is Group collectedGroup && GetTemplateGroup(collectedGroup) != null)
            {
                return collectedGroup;
            }

            return Search<IXGraph, IXNode, IXEdge>.BreathFirst.IncomingNodes(this, inputElement)
                                .OfType<Group>()
                                .FirstOrDefault(n => GetTemplateGroup(n) != null);
        }

        /// <summary>
        /// Gets the default article from an option.
        /// </summary>
        /// <remarks>
        ///		Don't use any more.
        ///		Use method GetDefaultOptionValue instead.
        /// </remarks>
        /// <param name="option">The option the default article is to be retrieved from.</param>
        /// <returns>The default article if found. Otherwise, null.</returns>
        [Obsolete("Nicht mehr verwenden. Stattdessen die Funktion GetDefaultOptionValue")]
        public ArticleOptionValue GetDefaultArticle(ArticleOption option)
        {
            return GetArticleOptionAssociations(option).Where(articleAssociation => articleAssociation.IsDefault).Select(articleAssociation => articleAssociation.Target as ArticleOptionValue).FirstOrDefault();
        }

        /// <summary>
        /// Gets any OptionValue that's associated to an option using a DefaultAssociation AND is marked as default.
        /// </summary>
        /// <param name="option">The option the default value is to be retrieved from.</param>
        /// <returns>The default value if found. Otherwise, null.</returns>
        public OptionValue GetDefaultOptionValue(ListOptionBase option)
        {
            IEnumerable<DefaultAssociation> associations = GetOptionListAssociations(option);

            if (associations != null)
            {
                // The first default-marked value is returned. If several are marked, the rest are
                // ignored.
                return associations.Where(association => association.IsDefault).Select(association => association.Target as OptionValue).FirstOrDefault();
            }
            else
                return null;
        }

        /// <summary>
        /// Gets the expressions from an action.
        /// </summary>
        /// <param name="conditionedAction">The action the expression(s) are to be retrieved from.</param>
        /// <returns>The list of expressions from an action.</returns>
        public IEnumerable<Expression> GetExpressions(ConditionedAction conditionedAction)
        {
            List<Expression> outgoingNodes = new List<Expression>();
            IEnumerable<ActionExpression> actionExpressions = GetActionExpressions(conditionedAction);
            // Action expressions are listed before condition expressions.
            IEnumerable<ConditionExpression> conditionExpressions = GetConditionExpressions(conditionedAction);
            outgoingNodes.AddRange(actionExpressions);
            outgoingNodes.AddRange(conditionExpressions);
            return outgoingNodes;
        }

        /// <summary>
        /// Gets the graphic a graphicOption is mapped onto.
        /// </summary>
        /// <param name="graphicOption">The graphicOption the graphic is to be retrieved from.</param>
        /// <returns>The graphic the graphicOption is mapped onto.</returns>
        public Graphic GetGraphic(GraphicOption graphicOption)
        {
            // Only shared edges lead to the graphic. If there are several, the first wins.
            return GetNodesFromOutgoingEdges<Graphic>(graphicOption, AggregationType.Shared).FirstOrDefault();
        }

        /// <summary>
        /// Gets the graphicAreas from a graphicOption.
        /// </summary>
        /// <param name="graphicOption">The graphicOption the graphicAreas are to be retrieved from.</param>
        /// <returns>The graphicAreas from a graphicOption.</returns>
        public IEnumerable<GraphicArea> GetGraphicAreas(GraphicOption graphicOption)
        {
            return GetNodesFromOutgoingEdges<GraphicArea>(graphicOption);
        }

        /// <summary>
        /// Gets the graphicOption a graphicArea is rooted under.
        /// </summary>
        /// <param name="graphicArea">The graphicOption the graphicArea is to be retrieved from.</param>
        /// <returns>The graphicOption the graphicArea is rooted under.</returns>
        public GraphicOption GetGraphicOption(GraphicArea graphicArea)
        {
            return this.GetParent<GraphicOption>(graphicArea);
        }

        /// <summary>
        /// Gets the graphics from the productDefinition.
        /// </summary>
        /// <returns>The graphics attached to the ProductDefinition.</returns>
        public IEnumerable<Graphic> GetGraphics()
        {
            return Nodes.OfType<Graphic>();
        }

        /// <summary>
        /// Gets the group the option is rooted under.
        /// </summary>
        /// <param name="option">The option the graphic is to be retrieved from.</param>
        /// <returns>The group the option is rooted under.</returns>
        public Group GetGroup(Option option)
        {
            // The first group that has any edge into the option is taken as its parent. Edge kind
            // and aggregation are not checked.
            return option.Edges.Select(edge => edge.Source).OfType<Group>().FirstOrDefault();
        }

        /// <summary>
        /// Gets the group the optionvalue is rooted under.
        /// </summary>
        /// <param name="optionValue">The value the option is to be retrieved from.</param>
        /// <returns>The group the value is rooted under.</returns>
        public Group GetGroup(OptionValue optionValue)
        {
            Option option = GetOption(optionValue);

            return GetGroup(option);
        }

        /// <summary>
        /// Gets the subgroups of a parentGroup.
        /// </summary>
        /// <param name="parentGroup">The group the subgroup is to be found from.</param>
        /// <returns>The subgroups from a parentGroup.</returns>
        public IEnumerable<Group> GetGroupsFromParent(Group parentGroup)
        {
            // Only composition DefaultAssociations count. Template and mapping edges are not
            // followed, and the result is always a List.
            return GetOutgoingEdges(parentGroup, AggregationType.Composition).OfType<DefaultAssociation>()
                .Where(edge => edge.Target is Group).Select(defaultAssociation => defaultAssociation.Target as Group).ToList();
        }

        /// <summary>
        /// Gets the child groups from a productdefinition.
        /// </summary>
        /// <param name="productDefinition">The productDefinition the group is to be found from.</param>
        /// <returns>The child groups from a productdefinition.</returns>
        public IEnumerable<Group> GetGroupsFromParent(ProductDefinition productDefinition)
        {
            return GetOutgoingEdges(productDefinition, AggregationType.Composition).OfType<DefaultAssociation>()
                 .Where(edge => edge.Target is Group).Select(defaultAssociation => defaultAssociation.Target as Group).ToList();
        }

        /// <summary>
        /// Gets the groups from a templateGroup.
        /// </summary>
        /// <param name="parentGroup">The templateGroup the group is to be found from.</param>
        /// <returns>The groups from a templateGroup.</returns>
        public IEnumerable<Group> GetGroupsFromTemplate(Group parentGroup)
        {
            // TemplateAssociation edges in either direction are included, as long as their target
            // is a group.
            return parentGroup.Edges.OfType<TemplateAssociation>().Where(edge => edge.Target is Group).Select(templateAssociation => templateAssociation.Target as Group);
        }

        /// <summary>
        /// Gets groups recursively from a startGroup.
        /// </summary>
        /// <param name="startGroup">The group the recursion is to start at.</param>
        /// <returns>The found IEnumerable of groups from an groupnode recursively.</returns>
        public IEnumerable<Group> GetGroupsRecursive(Group startGroup)
        {
            List<Group> result = new List<Group>();

            // Depth-first preorder: direct children first, then each child's descendants.
            List<Group> groups = GetGroupsFromParent(startGroup).ToList();
            result.AddRange(groups);
            foreach (var group in groups)
            {
                result.AddRange(GetGroupsRecursive(group));
            }

            return result;
        }

        /// <summary>
        /// Gets an IEnumerable of TempAssociations from an incoming graph.
        /// </summary>
        /// <returns>An IEnumerable of TempAssociations from an incoming graph.</returns>
        public IEnumerable<T> GetIdentifiableAssociations<T>() where T : IdentifiableAssociation
        {
            return Edges.OfType<T>();
        }

        /// <summary>
        /// Gets an IEnumerable of incoming identifiable associations from an incoming graph.
        /// </summary>
        /// <typeparam name="T">T a identifiable assoiciation</typeparam>
        /// <param name="inputElement">The graph the associations are to be retrieved from.</param>
        /// <param name="aggregationType">The aggregation type --> determines the edge direction.<see cref="AggregationType.Composition"/> = incoming <see cref="AggregationType.Shared"/> = outcoming</param>
        /// <returns>An IEnumerable of associations from an incoming graph.</returns>
        public IEnumerable<T> GetIncomingAssociations<T>(InputElement inputElement, AggregationType aggregationType = AggregationType.Composition) where T : IdentifiableAssociation
        {
            return GetIncomingEdges(inputElement, aggregationType).OfType<T>();
        }

        /// <summary>
        /// Gets an IEnumerable of identifiable associations from an incoming graph where a specified condition is fulfilled.
        /// </summary>
        /// <typeparam name="T">T a identifiable assoiciation</typeparam>
        /// <param name="inputElement">The graph the associations are to be retrieved from.</param>
        /// <param name="predicate">The condition that has to be fulfilled.</param>
        /// <returns>An IEnumerable of associations from an incoming graph where a specified condition is fulfilled.</returns>
        public IEnumerable<T> GetIncomingAssociations<T>(InputElement inputElement, System.Func<T, bool> predicate) where T : IdentifiableAssociation
        {
            ArgumentNullException.ThrowIfNull(predicate, nameof(predicate));

            return GetIncomingEdges(inputElement, AggregationType.Composition)
                .OfType<T>().Where(predicate);
        }

        public InputElement GetInputElement(string id)
        {
            return GetInputElements<InputElement>().FirstOrDefault(e => e.Id == id);
        }

        /// <summary>
        /// Gets list of all input elements of the specified Type
        /// </summary>
        /// <returns> List of all input elements of the specified Type</returns>
        public IEnumerable<T> GetInputElements<T>() where T : InputElement
        {
            return Nodes.OfType<T>();
        }

        /// <summary>
        /// Gets list of all input elements of the specified Type and filters out any input elements that are not convertable to T
        /// </summary>
        /// <returns> List of all input elements of the specified Type</returns>
        public IEnumerable<InputElement> GetInputElements(Type type)
        {
            // Only an exact runtime type match counts. Subclasses of the type are not returned.
            return Nodes.Where(n => n.GetType() == type).Select(node => node as InputElement).ToList();
        }

        /// <summary>
        /// Gets the line geometry for a slot.
        /// </summary>
        /// <param name="slot">The slot that is to retrieve the line geometry from.</param>
        /// <returns>The line geometry as string.</returns>
        public string GetLineGeometryForSlot(SlotType slot)
        {
            ArgumentNullException.ThrowIfNull(slot, nameof(slot));

            // At most one slot association may point to a slot. More than one throws. None gives
            // an empty string.
            SlotTypesAssociation association = slot.GetIncomingEdges(AggregationType.Shared).OfType<SlotTypesAssociation>().SingleOrDefault();
            if (association != null)
            {
                return association.LineGeometry;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Gets the LogicalOperator of a ConditionedAction.
        /// </summary>
        /// <param name="action">The action the logical operator is to be retrieved from.</param>
        /// <returns>The LogicalOperator of a ConditionedAction.</returns>
        public LogicalOperator GetLogicalOperator(ConditionedAction action)
        {
            // Only the first operator is used when an action has several.
            return GetNodesFromOutgoingEdges<LogicalOperator>(action).FirstOrDefault();
        }

        /// <summary>
        /// Gets the LogicalOperator from an expression.
        /// </summary>
        /// <param name="expression">The expression the logical operator is to be retrieved from.</param>
        /// <returns>The LogicalOperator from an expression.</returns>
        public LogicalOperator GetLogicalOperator(ConditionExpression expression)
        {
            LogicalOperator logicalOperator = null;

            IXEdge edge = GetIncomingEdges(expression, AggregationType.Composition).FirstOrDefault(edge => edge.Source is LogicalOperator);
            if (edge != null)
            {
                logicalOperator = edge.Source as LogicalOperator;
            }

            return logicalOperator;
        }

        /// <summary>
        /// Gets the logical operators from a logical operator.
        /// </summary>
        /// <param name="logicalOperator">The logical operator the logical operators are to be retrieved from.</param>
        /// <returns>The list of logical operators from a logical operator.</returns>
        public IEnumerable<LogicalOperator> GetLogicalOperators(LogicalOperator logicalOperator)
        {
            return GetNodesFromOutgoingEdges<LogicalOperator>(logicalOperator, AggregationType.Composition);
        }

        /// <summary>
        /// Gets the Source or Target Group for a Mapping with a specific connection mode.
        /// </summary>
        /// <param name="mappingGroup">The  mapping group</param>
        /// <param name="mode">The mode od the connection</param>
        /// <exception cref="ArgumentException"/> Only for <paramref name="mappingGroup"/>.IsMapping when getting a group from a connection.
        public Group GetMappingSourceOrTargetForGroup(Group mappingGroup, MappingAssociationModes mode)
        {
            if (!mappingGroup.IsMapping)
            {
                throw new ArgumentException("Only mapping group can contains a connection to the other Group");
            }
            Group source = null;

            // Only shared associations of the given mode count. If none exists, null is returned.
            MappingAssociation edge = mappingGroup.Edges.OfType<MappingAssociation>()
                    .FirstOrDefault(edge => edge.MappingAssociationMode == mode && edge.Aggregation == AggregationType.Shared);

            if (edge != null)
            {
                source = edge.Target as Group;
            }

            return source;
        }

        /// <summary>
        /// Gets all networkInterfaces of a given input element.
        /// </summary>
        /// <param name="inputElement">The input element that should be parent of the interfaces.</param>
        /// <returns>List of network interfaces.</returns>
        public IEnumerable<NetworkInterface> GetNetworkInterfaces(InputElement inputElement)
        {
            // Interfaces are ordered by network type and then by name.
            return GetNodesFromOutgoingEdges<NetworkInterface>(inputElement, AggregationType.Composition).OrderBy(ni => ni.NetworkType).ThenBy(ni => ni.Name);
        }

        /// <summary>
        /// Gets all networkPorts of a given networkInterface.
        /// </summary>
        /// <param name="networkInterface">The network interface that should be parent of the interfaces.</param>
        /// <returns>List of network ports.</returns>
        public IEnumerable<NetworkPort> GetNetworkPorts(NetworkInterface networkInterface)
        {
            return GetNodesFromOutgoingEdges<NetworkPort>(networkInterface, AggregationType.Composition);
        }

        public IEnumerable<SlotType> GetNowAllowedSlotTypesForModuleMapping(ArticleMapping moduleMapping)
        {
            // Only module mappings in a Slots container are accepted. Anything else throws
            // ArgumentException.
            if (moduleMapping.ArticleMappingType != ArticleMappingType.M)
            {
                throw new ArgumentException($"Wrong type of article mapping: {moduleMapping.ArticleMappingType}, expected: " +
                    $"{ArticleMappingType.M}");
            }

            ArticleMappingContainerType containerType = GetContainerForArticleMapping(moduleMapping).ArticleMappingContainerType;
            if (containerType != ArticleMappingContainerType.Slots)
            {
                throw new ArgumentException($"Wrong container type for module mapping: {containerType}, expected: " +
                    $"{ArticleMappingContainerType.Slots}");
            }

            return GetSlotTypesForArticleMapping(moduleMapping);
        }

        /// <summary>
        /// Gets the operands from an expression.
        /// </summary>
        /// <param name="expression">The action the expression(s) are to be retrieved from.</param>
        /// <returns>The found operands of an expression.</returns>
        public IEnumerable<Operand> GetOperands(Expression expression)
        {
            return GetOutgoingEdges(expression, AggregationType.Shared).OfType<Operand>();
        }

        /// <summary>
        /// Gets the operands from an expression depending on its position.
        /// </summary>
        /// <param name="expression">The action the expression(s) are to be retrieved from.</param>
        /// <param name="position">The operand position (left side or right side).</param>
        /// <returns>The found operands of an expression.</returns>
        public IEnumerable<Operand> GetOperands(Expression expression, OperandPositions position)
        {
            // Operands are filtered by side and ordered by Sorting, and the result is
            // materialized.
            return GetOutgoingEdges(expression, AggregationType.Shared).OfType<Operand>().Where(edge => edge.Position == position).OrderBy(edge => edge.Sorting).ToList();
        }

        /// <summary>
        /// Gets the option an optionValue is rooted under.
        /// </summary>
        /// <param name="optionValue">The optionValue the associations are to be found from.</param>
        /// <returns>The found associations.</returns>
        public ListOptionBase GetOption(OptionValue optionValue)
        {
            return this.GetParent<ListOptionBase>(optionValue);
        }

        /// <summary>
        /// Gets the option an optionValue is rooted under.
        /// </summary>
        /// <param name="optionValue">The optionValue the associations are to be found from.</param>
        /// <returns>The found associations.</returns>
        public OptionList GetOptionList(OptionListValue optionValue)
        {
            return this.GetParent<OptionList>(optionValue);
        }

        /// <summary>
        /// Gets the associations to an option.
        /// </summary>
        /// <param name="option">The option the association is to go to.</param>
        /// <returns>The found associations.</returns>
        public IEnumerable<DefaultAssociation> GetOptionListAssociations(Option option)
        {
            // All composition DefaultAssociations are returned, not only those that lead to
            // values.
            return GetOutgoingEdges(option, AggregationType.Composition).OfType<DefaultAssociation>().Select(edge => edge).ToList();
        }

        /// <summary>
        /// fins a OptionListValue from the Graph by its Id.
        /// </summary>
        /// <param name="id">The Id of the element to find.</param>
        /// <returns>OptionListValue if founded other wise null</returns>
        public OptionListValue GetOptionListValue(string id)
        {
            // The lookup is by id over all nodes. A matching node of another type gives null.
            return Nodes.FirstOrDefault(node => node.Id == id) as OptionListValue;
        }

        /// <summary>
        /// Gets the OptionListValues from an OptionListValue.
        /// </summary>
        /// <param name="option">The OptionListValue the OptionListValuess are to be retrieved from.</param>
        /// <returns>The OptionListValuess of an OptionListValue.</returns>
        public IEnumerable<OptionListValue> GetOptionListValuesFromOption(OptionList option)
        {
            return GetNodesFromOutgoingEdges<OptionListValue>(option).OrderBy(val => val.Sorting);
        }

        /// <summary>
        /// Gets the Options from a group.
        /// </summary>
        /// <param name="group">The group the Options are to be retrieved from.</param>
        /// <returns>The Options from a group.</returns>
        public IEnumerable<Option> GetOptionsFromGroup(Group group)
        {
            return GetNodesFromOutgoingEdges<Option>(group).OrderBy(opt => opt.Sorting);
        }

        /// <summary>
        /// Gets the Values from an Option.
        /// </summary>
        /// <param name="option">the Option the Values are to be retrieved from.</param>
        /// <returns>The Values from an Option.</returns>
        public IEnumerable<OptionValue> GetOptionValues(Option option)
        {
            return GetNodesFromOutgoingEdges<OptionValue>(option);
        }

        /// <summary>
        /// Gets a list of all articles contained in an article option with their associated articleOptionValue, ordered by number of occurences.
        /// </summary>
        /// <param name="option">The ArticleOption the articles are to be found in the descendanted graph from.</param>
        /// <returns>The articles contained in an article option with their associated articleOptionValue, ordered by number of occurences.</returns>
        public IEnumerable<Tuple<Article.Article, ArticleOptionValue>> GetOrderedArticles(ArticleOption option)
        {
            List<Tuple<Article.Article, ArticleOptionValue>> result = new List<Tuple<Article.Article, ArticleOptionValue>>();

            foreach (ArticleOptionValue articleOptionNode in GetNodesFromOutgoingEdges<ArticleOptionValue>(option).OrderBy(node => node.Sorting))
            {
                // Two are enough to tell exactly one article from several. Values with zero or
                // several articles are logged and skipped.
                List<Article.Article> articles = GetNodesFromOutgoingEdges<Article.Article>(articleOptionNode, AggregationType.Shared).Take(2).ToList();

                if (articles.Count == 1)
                {
                    result.Add(new Tuple<Article.Article, ArticleOptionValue>(articles.First(), articleOptionNode));
                }
                else
                {
                    GLog.Warning(typeof(ProductDefinitionGraph), "Found articleOptionValue with not exactly one article: Name={0}, TextId={1}", articleOptionNode.Name, articleOptionNode.TextId);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets all ordered articles of the graph. If no graph element is given all ordered articles (which do not have any invisible parents) will be returned.
        /// </summary>
        /// <param name="baseElement">The base element where the recursion is to be started at. Can be null.</param>
        /// <returns>A ordered list of articles in the order number of occurences.</returns>
        public IEnumerable<Article.Article> GetOrderedArticles(ProductDefinitionElement baseElement = null)
        {
            Func<IEnumerable<IXNode>, bool> visibilityCondition;

            if (null == baseElement)
            {
                // Without a base element, every article-option value is in scope.
                visibilityCondition = (IEnumerable<IXNode> parents) => true;
            }
            else
            {
                // Only values with the base element among their ancestors count.
                visibilityCondition = parents => parents.Contains(baseElement);
            }

            List<Article.Article> articles = new List<Article.Article>();

            foreach (Article.Article article in Nodes.OfType<Article.Article>().OrderBy(art => art.Sorting))
            {
                foreach (CountAssociation association in GetIncomingAssociations<CountAssociation>(article, AggregationType.Shared))
                {
                    if (association.Source is ArticleOptionValue articleOption)
                    {
                        // Values that are outside the scope, or whose parent is not visible,
                        // contribute no copies of the article.
                        if (!visibilityCondition(Search<IXGraph, IXNode, IXEdge>.BreathFirst.IncomingNodes(this, articleOption, edge => true)) || !ProductDefinitionGraphHelper.IsParentVisible(this, articleOption))
                        {
                            continue;
                        }

                        // The article's Sorting is overwritten with the Sorting of the first
                        // ArticleOption whose Value text equals the article's Mlfb. This changes
                        // the stored node.
                        ArticleOption articleOptionValue = Nodes.OfType<ArticleOption>()
                                                                      .FirstOrDefault(opt => opt.Value.ToString().Equals(article.Mlfb));

                        if (articleOptionValue == null)
                        {
                            continue;
                        }

                        article.Sorting = articleOptionValue.Sorting;
                    }

                    // The article is repeated Count times. Example: Count 3 adds three entries,
                    // and Count 0 adds none.
                    for (int i = 0; i < association.Count; i++)
                    {
                        articles.Add(article);
                    }
                }
            }

            // The final order uses Sorting as updated above. Ties keep the earlier order, because
            // OrderBy is stable.
            return articles.OrderBy(art => art.Sorting);
        }

        /// <summary>
        /// Gets outgoing associations from an inputElement.
        /// </summary>
        /// <param name="inputElement">The inputElement the associations are to be retrieved from.</param>
        /// <returns>Outoing associations.</returns>
        public IEnumerable<T> GetOutgoingAssociations<T>(InputElement inputElement) where T : IdentifiableAssociation
        {
            return GetOutgoingEdges(inputElement, AggregationType.Composition).OfType<T>();
        }

        /// <summary>
        /// Gets outgoing associations from an inputElement where a specified condition is fulfilled.
        /// </summary>
        /// <param name="inputElement">The inputElement the associations are to be retrieved from.</param>
        /// <param name="predicate">The condition that has to be fulfilled.</param>
        /// <returns>Outoing associations where a specified condition is fulfilled.</returns>
        public IEnumerable<T> GetOutgoingAssociations<T>(InputElement inputElement, System.Func<T, bool> predicate) where T : IdentifiableAssociation
        {
            // Only edges of type T that fulfil the predicate are followed.
            return Search<IXGraph, IXNode, IXEdge>.BreathFirst.OutgoingEdges(this, inputElement, null, AggregationType.Composition, edge => edge is T association && predicate(association)).OfType<T>();
        }

        /// <summary>
        /// Gets the parent node of an InputElement
        /// </summary>
        /// <param name="inputElement">The InputElement whose parent is to be retrieved.</param>
        /// <returns>The parent node of the InputElement if it could be found. Otherwise null.</returns>
        public InputElement GetParent(InputElement inputElement)
        {
            if (null == inputElement)
            {
                return null;
            }

            // Each kind is resolved through its own parent lookup. Element types not listed here
            // have no parent and give null.
            switch (inputElement)
            {
                case Option:
                    return GetGroup((inputElement as Option));
                case Group:
                    return GetParentGroup((inputElement as Group));
                case ArticleOptionValue:
                    return GetArticleOption((inputElement as ArticleOptionValue));
                case OptionListValue:
                    return GetOptionList((inputElement as OptionListValue));
                case GraphicArea:
                    return GetGraphicOption((inputElement as GraphicArea));
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the parentGroup of a group.
        /// </summary>
        /// <param name="group">The group the parentGroup is be found from.</param>
        /// <returns>The parentGroup from a group.</returns>
        public Group GetParentGroup(Group group)
        {
            // Only a composition DefaultAssociation from a group counts as the parent. Template
            // parents are found with GetTemplateGroup.
            DefaultAssociation parent = GetIncomingEdges(group, AggregationType.Composition).OfType<DefaultAssociation>().FirstOrDefault(
         edge => edge.Source is Group);

            if (parent != null)
            {
                return parent.Source as Group;
            }

            return null;
        }

        /// <summary>
        /// Gets the parent LogicalOperator of aa LogicalOperator.
        /// </summary>
        /// <param name="logicalOperator">The logical operator the parent is to be retrieved from.</param>
        /// <returns>The parent LogicalOperator from aa LogicalOperator.</returns>
        public LogicalOperator GetParentLogicalOperator(LogicalOperator logicalOperator)
        {
            LogicalOperator logicalOp = null;

            IXEdge edge = GetIncomingEdges(logicalOperator, AggregationType.Composition).FirstOrDefault(edge => edge.Source is LogicalOperator);
            if (edge != null)
            {
                logicalOp = edge.Source as LogicalOperator;
            }

            return logicalOp;
        }

        /// <summary>
        /// Gets the product definition from the graph.
        /// </summary>
        /// <returns>The product definition from the graph.</returns>
        public ProductDefinition GetProductDefinition()
        {
            // The first ProductDefinition node found is used. Null means the graph is empty of
            // one.
            return Nodes.OfType<ProductDefinition>().FirstOrDefault();
        }

        /// <summary>
        /// Gets the product types from the currentGroup.
        /// </summary>
        /// <param name="currentGroup">The group the productTypegroups are to be found from.</param>
        /// <returns>The list of productTypes from the currentGroup.</returns>
        public IEnumerable<Group> GetProductTypeGroups(Group currentGroup)
        {
            List<Group> groups = new List<Group>();

            // The group itself is included when it is a product type. Its descendants are still
            // searched either way.
            if (currentGroup.ProductType)
            {
                groups.Add(currentGroup);
            }

            foreach (Group group in GetGroupsFromParent(currentGroup))
            {
                groups.AddRange(
                GetProductTypeGroups(group));
            }
            return groups;
        }

        /// <summary>
        /// Gets the selected productType from a productDefinition.
        /// </summary>
        /// <returns>The selected productType from a productDefinition.</returns>
        public Group GetSelectedProductType()
        {
            // Null when there is no product definition or no selection.
            return GetProductDefinition()?.Edges.OfType<SelectedProductTypeAssociation>().FirstOrDefault()?.Target as Group;
        }

        /// <summary>
        /// Gets the association between a slot type and mapping.
        /// </summary>
        /// <param name="slot">The slot from which the <see cref="SlotTypesAssociation"/> initiates.</param>
        /// <param name="mapping">The mapping from which the <see cref="SlotTypesAssociation"/> terminates.</param>
        /// <returns>A <see cref="SlotTypesAssociation"/> if the association exists, otherwise <see langword="null"/>.</returns>
        public SlotTypesAssociation GetSlotTypesAssociation(SlotType slot, ArticleMapping mapping)
        {
            ArgumentNullException.ThrowIfNull(slot, nameof(slot));
            ArgumentNullException.ThrowIfNull(mapping, nameof(mapping));

            // More than one association between the same mapping and slot makes SingleOrDefault
            // throw.
            return slot.GetIncomingEdges(AggregationType.Shared).OfType<SlotTypesAssociation>().SingleOrDefault(edge => edge.Source.Id == mapping.Id);
        }

        /// <summary>
        /// Gets all slot types for article mapping.
        /// </summary>
        /// <param name="mapping">Selected mapping.</param>
        /// <returns>Collection of slot types.</returns>
        public IEnumerable<SlotType> GetSlotTypesForArticleMapping(ArticleMapping mapping)
        {
            ArgumentNullException.ThrowIfNull(mapping, nameof(mapping));

            return GetNodesFromOutgoingEdges<SlotType>(mapping, AggregationType.Shared);
        }

        /// <summary>
        /// Gets the TemplateGroup from a group.
        /// </summary>
        /// <param name="subGroup">The group the TemplateGroup is to be retrieved from.</param>
        /// <returns>The TemplateGroup from a group.</returns>
        public Group GetTemplateGroup(Group subGroup)
        {
            TemplateAssociation templateAssociation = GetIncomingEdges(subGroup, AggregationType.Composition).OfType<TemplateAssociation>().FirstOrDefault(
         edge => edge.Source is Group);

            if (templateAssociation != null)
            {
                return templateAssociation.Source as Group;
            }

            return null;
        }

        /// <summary>
        /// Determines whether slot has any child slot types attached.
        /// </summary>
        /// <param name="slotType">Slot tpye to check.</param>
        /// <returns>True when has slots attached.</returns>
        public bool HasSlotChildSlots(SlotType slotType)
        {
            ArgumentNullException.ThrowIfNull(slotType, nameof(slotType));

            return slotType.GetOutgoingEdges(AggregationType.Composition).Select(edge => edge.Target).OfType<SlotType>().Any();
        }

        /// <summary>
        /// Determines whether slot has any parent slot type attached.
        /// </summary>
        /// <param name="slotType">The slot type to check.</param>
        /// <returns>True when any.</returns>
        public bool HasSlotParentSlot(SlotType slotType)
        {
            ArgumentNullException.ThrowIfNull(slotType, nameof(slotType));

            List<SlotType> results = slotType.GetIncomingEdges(AggregationType.Composition).Select(edge => edge.Source).OfType<SlotType>().ToList();

            // A slot may have at most one parent slot.
            if (results.Count > 1)
            {
                throw new ProductDefinitionGraphException("Slot Type has more than one parent.");
            }

            return results.Count == 1;
        }

        /// <summary>
        /// Gets the specified mapping is connected to the slot type in the product definition.
        /// </summary>
        /// <param name="mapping">The mapping.</param>
        /// <param name="slotType">The slot type.</param>
        /// <returns><c>true</c> mapping is connected to the slot type.</returns>
        public bool IsArticleMappingConnectedToSlotType(ArticleMapping mapping, SlotType slotType)
        {
            ArgumentNullException.ThrowIfNull(mapping, nameof(mapping));
            ArgumentNullException.ThrowIfNull(slotType, nameof(slotType));

            // Any edge from the mapping to the slot counts, matched by id and of any type. More
            // than one throws.
            List<IXEdge> results = mapping.Edges.Where(e => e.Target.Id == slotType.Id).ToList();

            if (results.Count > 1)
            {
                throw new ProductDefinitionGraphException("More than one connection exists between ArticleMapping and SlotType.");
            }

            return results.Count == 1;
        }

        /// <summary>
        /// Determines if a ConditionedActionGroup is the parent of another ConditionedActionGroup.
        /// </summary>
        /// <param name="group">The group that might be the parent of the other group</param>
        /// <param name="potentialChild">The group that might be the child of the other group.</param>
        public bool IsParentOfConditionedActionGroup(ConditionedActionGroup group, ConditionedActionGroup potentialChild)
        {
            return Search<IXGraph, IXNode, IXEdge>.BreathFirst.IncomingNodes(this, potentialChild).OfType<ConditionedActionGroup>().ToList().Contains(group);
        }

        /// <summary>
        /// Determines if a logicalOperator is the parent of another logicalOerator.
        /// </summary>
        /// <param name="logicalOperator">The operator that might be the parent of the other operator.</param>
        /// <param name="potentialChild">The operator that might be the child of the other operator.</param>
        public bool IsParentOfLogicalOperator(LogicalOperator logicalOperator, LogicalOperator potentialChild)
        {
            return Search<IXGraph, IXNode, IXEdge>.BreathFirst.IncomingNodes((IXGraph)this, potentialChild).OfType<LogicalOperator>().ToList().Contains(logicalOperator);
        }

        /// <summary>
        /// Determines whether the given group is part of a template group hierarchy.
        /// </summary>
        /// <param name="group">The group to check.</param>
        /// <returns><c>true</c> if the group is part of a template hierarchy; otherwise, <c>false</c>.</returns>
        public bool IsPartOfTemplateGroupStructure(Group group)
        {
            // The walk goes up through parent groups until it finds a template flag or the chain
            // ends.
            if (group.Template)
            {
                return true;
            }

            InputElement parent = GetParent(group);

            if (parent is Group parentGroup)
            {
                return IsPartOfTemplateGroupStructure(parentGroup);
            }

            return false;
        }

        /// <summary>
        /// Determines whether the given option is part of a template hierarchy.
        /// Navigates up the hierarchy to a group that we can use to make the determination (<see cref="IsPartOfTemplateGroupStructure(Group)"/>).
        /// </summary>
        /// <param name="option">The option to check.</param>
        /// <returns><c>true</c> if the option is part of a template hierarchy; otherwise, <c>false</c>.</returns>
        public bool IsPartOfTemplateGroupStructure(Option option)
        {
            // An option without a parent group passes null on, which then throws at
            // group.Template.
            Group parentGroup = GetGroup(option);

            return IsPartOfTemplateGroupStructure(parentGroup);
        }

        /// <summary>
        /// Determines whether the given option values is part of a template hierarchy.
        /// Navigates up the hierarchy from the given option value to a option we can use to make the determination (<see cref="IsPartOfTemplateGroupStructure(Option)"/>).
        /// </summary>
        /// <param name="optionValue">The option value to check.</param>
        /// <returns><c>true</c> if the option value is part of a template hierarchy; otherwise, <c>false</c>.</returns>
        public bool IsPartOfTemplateGroupStructure(OptionValue optionValue)
        {
            ListOptionBase parentOption = GetOption(optionValue);

            return IsPartOfTemplateGroupStructure(parentOption);
        }

        /// <summary>
        /// Removes the <see cref="MappingAssociation"/> with the given mode from a group.
        /// </summary>
        /// <param name="mappingGroup">The mapping group</param>
        /// <param name="mode">the mode of the mapping association</param>
        public void RemoveMappingAssociationFromGroup(Group mappingGroup, MappingAssociationModes mode)
        {
            // Only a shared association of this mode whose source is the group itself is removed.
            // If none exists, nothing changes.
            MappingAssociation edge = mappingGroup.Edges.OfType<MappingAssociation>()
                    .FirstOrDefault(edge => edge.MappingAssociationMode == mode && edge.Aggregation == AggregationType.Shared && edge.Source == mappingGroup);

            if (edge != null)
            {
                RemoveEdge(edge);
            }
        }
    }
}
