using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.AccessoryMatrix;
using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Graphics;
using Cyravex.Business.ProductDefinition.Model.Prices;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Model.Ipc;
using Cyravex.Business.ProductDefinition.Model.Dalrilin;
using Cyravex.Graph;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Model;

/// <summary>
///     Defines all methods necessary to manage product definition graphs.
/// </summary>
public interface IProductDefinitionGraph : IXGraph
{
	/// <summary>
	///     Gets or sets the level of the product for definition.
	/// </summary>
	/// <value>The level of the product.</value>
	public ProductLevels ProductLevel
	{
		// The setter is part of the contract, so implementations must let callers change the
		// product level after the graph has been created.
		get;
		set;
	}

	/// <summary>
	///     Adds articles to a parent element.
	/// </summary>
	/// <param name="parent">The parent element.</param>
	/// <param name="articles">The articles.</param>
	void AddArticle(InputElement parent, params Article.Article[] articles);

	/// <summary>
	///     Adds the article group.
	/// </summary>
	/// <param name="articleGroup">The article group.</param>
	void AddArticleGroup(ArticleGroup articleGroup);

	/// <summary>
	///     Adds article mappings to an article mapping container.
	/// </summary>
	/// <param name="articleMappingContainer">The article mapping container.</param>
	/// <param name="articleMappings">The article mappings.</param>
	void AddArticleMappings(ArticleMappingContainer articleMappingContainer, params ArticleMapping[] articleMappings);

	/// <summary>
	///     Adds articles and their option values to an article option.
	/// </summary>
	/// <param name="option">The article option.</param>
	/// <param name="articles">The articles with their option values.</param>
	void AddArticleOption(ArticleOption option, params Tuple<Article.Article, ArticleOptionValue>[] articles);

	/// <summary>
	///     Adds the association between article mappings.
	/// </summary>
	/// <param name="module">The module.</param>
	/// <param name="accessory">The accessory.</param>
	/// <param name="associatedName">Name of the association.</param>
	void AddAssociationBetweenArticleMappings(ArticleMapping module, ArticleMapping accessory,
		string? associatedName = null);

	/// <summary>
	///     Adds the optionList values.
	/// </summary>
	/// <param name="option">The option.</param>
	/// <param name="values">The values.</param>
	void AddOptionValues(OptionList option, IEnumerable<OptionListValue> values);

	/// <summary>
	///     Adds the subGroups to a parent group
	/// </summary>
	/// <param name="productDefinition">The parent definition.</param>
	/// <param name="subGroups">The sub groups.</param>
	void AddSubGroups(ProductDefinition productDefinition, params Group[] subGroups);

	/// <summary>
	///     Adds the subGroups to a parent group
	/// </summary>
	/// <param name="group">The parent group.</param>
	/// <param name="subGroups">The sub groups.</param>
	void AddSubGroups(Group group, params Group[] subGroups);

	/// <summary>
	///     Adds the subGroups to a parent group
	/// </summary>
	/// <param name="group">The parent group.</param>
	/// <param name="subGroups">The sub groups.</param>
	void AddSubGroups(Group group, IEnumerable<Group> subGroups);

	/// <summary>
	///     Adds the template subGroups to a parent group
	/// </summary>
	/// <param name="productDefinition">The parent group.</param>
	/// <param name="subGroups">The sub groups.</param>
	void AddTemplateSubGroups(ProductDefinition productDefinition, params Group[] subGroups);

	/// <summary>
	///     Adds the template subGroups to a parent group
	/// </summary>
	/// <param name="group">The parent group.</param>
	/// <param name="subGroups">The sub groups.</param>
	void AddTemplateSubGroups(Group group, params Group[] subGroups);

	/// <summary>
	///     Adds the ConditionedAction.
	/// </summary>
	/// <param name="conditionedAction">The action.</param>
	void AddConditionedAction(ConditionedAction conditionedAction);

	/// <summary>
	///     Adds a new ConditionedAction to a Condition Group.
	/// </summary>
	/// <param name="conditionedAction">The actions.</param>
	/// <param name="parentGroup">The parent group</param>
	void AddConditionedAction(ConditionedAction conditionedAction, ConditionedActionGroup? parentGroup);

	/// <summary>
	///     Gets the conditioned action.
	/// </summary>
	/// <param name="expression">The expression.</param>
	/// <returns>A ConditionedAction</returns>
	ConditionedAction GetConditionedAction(Expression expression);

	/// <summary>
	///     Gets the conditioned action of a logical operator.
	/// </summary>
	/// <param name="logicalOperator">The logical operator.</param>
	/// <returns>A ConditionedAction</returns>
	ConditionedAction GetConditionedAction(LogicalOperator logicalOperator);

	/// <summary>
	///     Gets the conditioned actions.
	/// </summary>
	/// <param name="graphSearchLevels">The level of graph search</param>
	/// <returns>A List of ConditionedAction</returns>
	IEnumerable<ConditionedAction> GetConditionedActions(GraphSearchLevels graphSearchLevels = GraphSearchLevels.Recursive);

	/// <summary>
	///     Gets the conditioned actions of an input element.
	/// </summary>
	/// <param name="operand">The input element.</param>
	/// <returns>A List of ConditionedAction</returns>
	IEnumerable<ConditionedAction> GetConditionedActions(InputElement operand);

	/// <summary>
	///     Gets the conditioned actions.
	/// </summary>
	/// <returns>A List of ConditionedAction</returns>
	IEnumerable<ConditionedAction> GetConditionedActionsFromInputElement(InputElement operand);

	/// <summary>
	///     Gets the condition expressions of an conditioned action.
	/// </summary>
	/// <param name="conditionedAction">Conditioned action to filter</param>
	/// <returns>A List of all condition expressions in the conditioned action</returns>
	IEnumerable<ConditionExpression> GetConditionExpressions(ConditionedAction conditionedAction);

	/// <summary>
	///     Gets all ConditionExpressions of an eventually existing <c>LogicalOperator</c>.
	/// </summary>
	/// <param name="logicalOperator">Logical operator to filter</param>
	/// <returns>A List of all conditioned expressions in a logical operator and eventual child operators. Logical operators are not included.</returns>
	IEnumerable<ConditionExpression> GetConditionExpressions(LogicalOperator logicalOperator);

	/// <summary>
	///     Gets the expressions of a conditioned action.
	/// </summary>
	/// <param name="conditionedAction">Conditioned action to filter</param>
	/// <returns>An enumerable of expressions</returns>
	IEnumerable<Expression> GetExpressions(ConditionedAction conditionedAction);

	/// <summary>
	///     Adds a conditionedActionGroup to a existing conditionedAction.
	/// </summary>
	/// <param name="parentGroup">The parent group</param>
	/// <param name="conditionedActionGroup">The conditioned action group.</param>
	void AddConditionedActionGroup(ConditionedActionGroup parentGroup, ConditionedActionGroup conditionedActionGroup);

	/// <summary>
	///     Adds the conditionedActionGroup.
	/// </summary>
	/// <param name="groupToAdd">The ConditionedActionGroup.</param>
	void AddConditionedActionGroup(ConditionedActionGroup groupToAdd);

	/// <summary>
	///     Returns the action group of a conditioned action, or null if there is none.
	/// </summary>
	/// <param name="conditionedAction">The conditioned action.</param>
	/// <returns></returns>
	ConditionedActionGroup? GetConditionedActionGroup(ConditionedAction conditionedAction);
	
	/// <summary>
	///     Should return the parent group, if group is parameter. If group is not an action group, returns null.
	/// </summary>
	/// <param name="conditionedActionGroup">Gets the conditioned action group.</param>
	/// <returns></returns>
	ConditionedActionGroup? GetConditionedActionGroup(ConditionedActionGroup conditionedActionGroup);

	/// <summary>
	///     Returns a list of conditioned actions groups, filtered by GraphSearchLevels.
	/// </summary>
	/// <param name="graphSearchLevels">The level, how deep the search should go.</param>
	/// <returns></returns>
	IEnumerable<ConditionedActionGroup> GetConditionedActionGroups(ConditionedActionGroup? conditionedActionGroup, GraphSearchLevels graphSearchLevels = GraphSearchLevels.Recursive);

	/// <summary>
	///     Returns a list of conditioned actions groups, filtered by GraphSearchLevels.
	/// </summary>
	/// <param name="graphSearchLevels">The level, how deep the search should go.</param>
	/// <returns></returns>
	IEnumerable<ConditionedActionGroup> GetConditionedActionGroups(GraphSearchLevels graphSearchLevels = GraphSearchLevels.Recursive);

	/// <summary>
	///     Returns a list of conditioned actions, filtered by GraphSearchLevels.
	/// </summary>
	/// <param name="conditionedActionGroup">The base group for search</param>
	/// <param name="graphSearchLevels">The depth of search</param>
	/// <returns></returns>
	IEnumerable<ConditionedAction> GetConditionedActions(ConditionedActionGroup? conditionedActionGroup, GraphSearchLevels graphSearchLevels = GraphSearchLevels.Recursive);

	/// <summary>
	///     Determines whether a conditioned action group is a parent of another group.
	/// </summary>
	/// <param name="group">The group.</param>
	/// <param name="potentialChild">The potential child group.</param>
	bool IsParentOfConditionedActionGroup(ConditionedActionGroup group, ConditionedActionGroup potentialChild);

	/// <summary>
	///     Determines whether a logical operator is a parent of another logical operator.
	/// </summary>
	/// <param name="logicalOperator">The logical operator.</param>
	/// <param name="potentialChild">The potential child operator.</param>
	bool IsParentOfLogicalOperator(LogicalOperator logicalOperator, LogicalOperator potentialChild);

	/// <summary>
	///     Determines whether a group is part of template group.
	/// </summary>
	/// <param name="group">Checks if item is in template group</param>
	bool IsPartOfTemplateGroupStructure(Group group);

	/// <summary>
	///     Determines whether an option is part of template group or template list Option.
	/// </summary>
	/// <param name="option">The option to check.</param>
	bool IsPartOfTemplateGroupStructure(Option option);

	/// <summary>
	///     Determines whether an optionValue is part of template group or template list Option.
	/// </summary>
	/// <param name="optionValue">The option value for Check.</param>
	bool IsPartOfTemplateGroupStructure(OptionValue optionValue);

	/// <summary>
	///     Adds conditioned expression to conditioned action.
	/// </summary>
	/// <param name="actionExpression">The expression</param>
	/// <param name="conditionedAction">The conditioned action</param>
	void AddActionExpressions(ConditionedAction conditionedAction, params ActionExpression[] actionExpression);

	/// <summary>
	///     Gets all action expressions of the conditionedAction.
	/// </summary>
	/// <param name="conditionedAction">Conditioned action to filter</param>
	/// <returns>An enumerable of action expressions</returns>
	IEnumerable<ActionExpression> GetActionExpressions(ConditionedAction conditionedAction);

	/// <summary>
	///     Gets the logical operator of an conditioned action.
	/// </summary>
	/// <param name="action">Conditioned action to filter</param>
	/// <returns>A logical operator</returns>
	LogicalOperator GetLogicalOperator(ConditionedAction action);

	/// <summary>
	///     Gets the logical operator of a condition expression.
	/// </summary>
	/// <param name="expression">The condition expression.</param>
	/// <returns>A logical operator</returns>
	LogicalOperator GetLogicalOperator(ConditionExpression expression);
	
	/// <summary>
	/// 	Returns all input elements of a specific type.
	/// </summary>
	/// <typeparam name="T">The type of the input element</typeparam>
	/// <returns></returns>
	IEnumerable<T> GetInputElements<T>() where T : InputElement;
	
	/// <summary>
	/// 	Returns all input elements of a specific type.
	/// </summary>
	/// <param name="type">The type of the input element.</param>
	/// <returns></returns>
	IEnumerable<InputElement> GetInputElements(Type type);
	
	/// <summary>
	/// 	Returns a single input element by its id. If no id was found, null ist returned.
	/// </summary>
	/// <param name="id">The id of the input element.</param>
	/// <returns>The element of the given id or null.</returns>
	InputElement GetInputElement(string id);

	/// <summary>
	///     Gets the parent of an input element.
	/// </summary>
	/// <param name="inputElement">The input element.</param>
	/// <returns>The parent element.</returns>
	InputElement GetParent(InputElement inputElement);

	/// <summary>
	///     Gets all ExpressionActions of an eventually existing <c>LogicalOperator</c>.
	/// </summary>
	/// <param name="logicalOperator">Logical operator to filter</param>
	/// <returns>All conditioned actions which are related to an logical operator</returns>
	IEnumerable<LogicalOperator> GetLogicalOperators(LogicalOperator logicalOperator);

	/// <summary>
	///     Adds an expression or operator to an logical operator.
	/// </summary>
	/// <param name="logicalOperator">The logical operator</param>
	/// <param name="expressions">The expressions to add</param>
	void AddExpressions(LogicalOperator logicalOperator, params ConditionExpression[] expressions);

	/// <summary>
	///     Adds an operator to logical operator.
	/// </summary>
	/// <param name="logicalOperator">The logical operator.</param>
	/// <param name="operators">The operators to add to the logical operator</param>
	void AddLogicalOperators(LogicalOperator logicalOperator, params LogicalOperator[] operators);

	/// <summary>
	///     Adds the logical operator to the conditinoned action.
	/// </summary>
	/// <param name="operator">The operators to add to the conditioned action.</param>
	/// <param name="action">The conditioned action</param>
	void AddLogicalOperator(ConditionedAction action, LogicalOperator @operator);

	/// <summary>
	///     Gets an ParentLogicalOperator if an logical operators exists.
	/// </summary>
	/// <param name="logicalOperator">Logical operator to filter</param>
	/// <returns>The parent logical operator of an logical operator, if an logical operator exists.</returns>
	LogicalOperator GetParentLogicalOperator(LogicalOperator logicalOperator);

	/// <summary>
	///     Remove all ConditionedExpressions from an LogicalExpression.
	/// </summary>
	/// <param name="expression">The logical Expression</param>
	void ClearExpression(Expression expression);

	/// <summary>
	///     Adds an association between a potential left operand and a number of right operands.
	/// </summary>
	/// <param name="leftOperand">The left operand.</param>
	/// <param name="rightOperands">The right operands.</param>
	void AddOperandsToExpression(Operand leftOperand, IEnumerable<Operand> rightOperands);

	/// <summary>
	///     Gets a list of operands from a left side or right side of an expression.
	/// </summary>
	/// <param name="position">The operand position.</param>
	/// <param name="expression">The Expression.</param>
	/// <returns></returns>
	IEnumerable<Operand> GetOperands(Expression expression, OperandPositions position);

	/// <summary>
	///     Returns the list of operands from an expression.
	/// </summary>
	/// <param name="expression">The expressino</param>
	/// <returns></returns>
	IEnumerable<Operand> GetOperands(Expression expression);

	/// <summary>
	///     Gets the options from a given group,
	/// </summary>
	/// <param name="group">The group.</param>
	/// <returns></returns>
	IEnumerable<Option> GetOptionsFromGroup(Group group);

	/// <summary>
	///     Adds the options.
	/// </summary>
	/// <param name="group">The group.</param>
	/// <param name="options">The options.</param>
	void AddOptions(Group group, params Option[] options);

	/// <summary>
	///		Adds the options.
	/// </summary>
	/// <param name="group">The group</param>
	/// <param name="options">The options.</param>
	void AddOptions(Group group, IEnumerable<Option> options);

	/// <summary>
	///     Gets the groups from a given parent group.
	/// </summary>
	/// <param name="parentGroup">The parent group.</param>
	/// <returns></returns>
	IEnumerable<Group> GetGroupsFromParent(Group? parentGroup);

	/// <summary>
	///     Gets the groups from a given parent productDefinition.
	/// </summary>
	/// <param name="productDefinition">The parent productDefinition.</param>
	/// <returns></returns>
	IEnumerable<Group> GetGroupsFromParent(ProductDefinition productDefinition);

	/// <summary>
	///     Gets all groups below a start group recursively.
	/// </summary>
	/// <param name="startGroup">The start group.</param>
	/// <returns></returns>
	IEnumerable<Group> GetGroupsRecursive(Group startGroup);

	/// <summary>
	///     Gets the child groups of a group.
	/// </summary>
	/// <param name="group">The group.</param>
	/// <returns></returns>
	IEnumerable<Group> GetChildrenGroups(Group group);

	/// <summary>
	///     Gets all product types.
	/// </summary>
	/// <returns></returns>
	IEnumerable<Group> GetAllProductTypes();

	/// <summary>
	///     Gets all sub families.
	/// </summary>
	/// <returns></returns>
	IEnumerable<Group> GetAllSubFamilies();

	/// <summary>
	///     Gets all sub family groups.
	/// </summary>
	/// <returns></returns>
	IEnumerable<Group> GetAllSubFamiliyGroups();

	/// <summary>
	///     Gets the option from a given optionValue.
	/// </summary>
	/// <param name="optionValue">The optionValue.</param>
	/// <returns></returns>
	ListOptionBase GetOption(OptionValue optionValue);

	/// <summary>
	///     Gets the option list from a given option list value.
	/// </summary>
	/// <param name="optionValue">The option list value.</param>
	/// <returns></returns>
	OptionList GetOptionList(OptionListValue optionValue);

	/// <summary>
	///     Gets an option list value by its id.
	/// </summary>
	/// <param name="id">The id of the option list value.</param>
	/// <returns></returns>
	OptionListValue GetOptionListValue(string id);

	/// <summary>
	///     Gets the group from a given option.
	/// </summary>
	/// <param name="option">The option.</param>
	/// <returns></returns>
	Group GetGroup(Option option);

	/// <summary>
	/// Gets the groups from the template.
	/// </summary>
	/// <param name="parentGroup">The parent group.</param>
	/// <returns></returns>
	IEnumerable<Group> GetGroupsFromTemplate(Group parentGroup);

	/// <summary>
	/// Gets the template group of a sub group.
	/// </summary>
	/// <param name="subGroup">The sub group.</param>
	/// <returns></returns>
	Group GetTemplateGroup(Group subGroup);

	/// <summary>
	/// Gets the parent group from a given group.
	/// </summary>
	/// <param name="group">The group.</param>
	/// <returns></returns>
	Group GetParentGroup(Group group);

	/// <summary>
	///     Gets the group from given optionValue.
	/// </summary>
	/// <param name="optionValue">The optionValue.</param>
	/// <returns></returns>
	Group GetGroup(OptionValue optionValue);

	/// <summary>
	/// Adds an price operation between two delivery items in Article Mapping Matrix.
	/// </summary>
	/// <param name="sourceElement">Source element can be a Article, AbsoluteComponent, VariableComponent or Accessory</param>
	/// <param name="targetElement">Target element can be a Article, Slot, Accessory oder whatever.</param>
	/// <param name="priceOp">The price operation to execute.</param>
	/// <param name="priceType">The price type.</param>
	void AddPriceOperation(DeliveryElement sourceElement, DeliveryElement targetElement, PriceOperation priceOp,
		PriceType priceType);

	/// <summary>
	/// Assigns an element to an price type, for identification of the source element in an ArticleMapping.
	/// </summary>
	/// <param name="targetElement">The element to assign.</param>
	/// <param name="priceGroup">The group for identification.</param>
	void AssignElementToPriceGroup(DeliveryElement targetElement, PriceGroup priceGroup);

	/// <summary>
	/// Adds a new group which represents a price type.
	/// </summary>
	/// <param name="priceGroup">The price group.</param>
	void AddPriceGroup(PriceGroup priceGroup);

	/// <summary>
	/// Adds a price to an delivery item.
	/// </summary>
	/// <param name="targetElement">The delivery item.</param>
	/// <param name="price">The price.</param>
	void AddPrice(DeliveryElement targetElement, Price price);

	/// <summary>
	///     Adds a cloned sub graph and update the dependencies.
	/// </summary>
	/// <param name="clonedGraph">The cloned graph.</param>
	void AddClonedSubGraph(IXGraph clonedGraph, IXEdge edge);

	/// <summary>
	/// Creates a new <c>SubGraph</c> from all outgoing edges of a input element.
	/// </summary>
	/// <param name="inputElement">The input element.</param>
	/// <returns>A new sub graph. If the input element was not found or does not contain any outgoing edges, null is returned.</returns>
	[Obsolete("Causes memory leak if result is not cleared.")]
	IProductDefinitionGraph? CreateSubGraphFromOutgoingEdges(InputElement inputElement);

	/// <summary>
	/// Gets the copied template group.
	/// </summary>
	/// <param name="inputElement">The input element.</param>
	/// <returns></returns>
	Group GetCopiedTemplateGroup(InputElement inputElement);

	/// <summary>
	/// Gets the default option value for a given option.
	/// </summary>
	/// <param name="option">The option.</param>
	/// <returns></returns>
	OptionValue GetDefaultOptionValue(ListOptionBase option);

	/// <summary>
	/// Gets the product selected product type.
	/// </summary>
	/// <returns></returns>
	Group GetSelectedProductType();

	/// <summary>
	/// Gets all product type groups.
	/// </summary>
	/// <param name="currentGroup">The current group.</param>
	/// <remarks>Warning: Gets the group between the selected product type and the current selected.</remarks>
	/// <returns></returns>
	IEnumerable<Group> GetProductTypeGroups(Group currentGroup);

	/// <summary>
	/// Adds an option to an expression.
	/// </summary>
	/// <param name="expression">The expression</param>
	/// <param name="option">The option</param>
	void AddOption(Expression expression, Option option);

	/// <summary>
	/// DeleteArticle.
	/// </summary>
	/// <param name="article">Article to delete.</param>
	void DeleteArticle(Article.Article article);

	/// <summary>
	/// Delete article option values, but not articles itself. It clears the graph associations. Be careful!
	/// </summary>
	/// <param name="option">The option to clear.</param>
	void DeleteArticleOptionValues(ArticleOption option);

	/// <summary>
	/// Adds a connection between a group and assignes proper mode.
	/// </summary>
	/// <param name="mappingGroup">The mapping group.</param>
	/// <param name="groupToConnect">The group to connect.</param>
	/// <param name="mode">The association mode</param>
	void AddMappingConnection(Group mappingGroup, Group groupToConnect, MappingAssociationModes mode);

	/// <summary>
	/// Removes an specific mapping association from a group
	/// </summary>
	/// <param name="mappingGroup">The mapping group.</param>
	/// <param name="mode">The mode.</param>
	void RemoveMappingAssociationFromGroup(Group mappingGroup, MappingAssociationModes mode);

	/// <summary>
	/// Gets the source or target for a group.
	/// </summary>
	/// <param name="mappingGroup">The mapping group.</param>
	/// <param name="mode">The mapping mode.</param>
	Group? GetMappingSourceOrTargetForGroup(Group mappingGroup, MappingAssociationModes mode);

	/// <summary>
	/// 	Adds a graphic option to a product definition.
	/// </summary>
	/// <param name="productDefinition">The product definition from which the graphics should be returned,</param>
	/// <param name="graphics">The graphic options to add.</param>
	void AddGraphic(ProductDefinition productDefinition, params Graphic[] graphics);

	/// <summary>
	/// 	Adds a graphic option to an option.
	/// </summary>
	/// <param name="option">The option.</param>
	/// <param name="graphic">The graphic option.</param>
	void AddGraphic(Option option, Graphic graphic);
	
	/// <summary>
	/// 	Gets all graphics of the product definition.
	/// </summary>
	/// <returns>All graphics of product definition</returns>
	IEnumerable<Graphic> GetGraphics();
	
	/// <summary>
	/// 	Gets the graphic of a graphic option.
	/// </summary>
	/// <param name="graphicOption">From this graphic option the graphic is searched.</param>
	/// <returns>The graphic for a option.</returns>
	Graphic? GetGraphic(GraphicOption graphicOption);

	/// <summary>
	/// 	Deletes a graphic.
	/// </summary>
	/// <param name="graphic">The graphic to delete.</param>
	void DeleteGraphic(Graphic graphic);

	/// <summary>
	/// 	Deletes the graphic option.
	/// </summary>
	/// <param name="graphicOption">The graphic option for deletion.</param>
	void DeleteGraphic(GraphicOption graphicOption);

	/// <summary>
	/// 	Adds a graphic area to an existing graphic option.
	/// </summary>
	/// <param name="option">The graphic option.</param>
	/// <param name="graphicAreas">The graphic area.</param>
	void AddGraphicArea(Option option, params GraphicArea[] graphicAreas);

	/// <summary>
	/// 	Gets all graphic areas of a graphic option.
	/// </summary>
	/// <param name="graphicOption">The graphic option.</param>
	/// <returns>The graphic area of a existing graphic option.</returns>
	IEnumerable<GraphicArea> GetGraphicAreas(GraphicOption graphicOption);

	/// <summary>
	/// 	Gets the graphic option of a graphic area.
	/// </summary>
	/// <param name="graphicArea">The graphic area.</param>
	/// <returns>The graphic option the area belongs to.</returns>
	GraphicOption GetGraphicOption(GraphicArea graphicArea);

	/// <summary>
	/// 	Deletes all graphic areas of a given graphic option.
	/// </summary>
	/// <param name="graphicOption">The graphic option.</param>
	void DeleteGraphicAreas(GraphicOption graphicOption);

	/// <summary>
	/// Gets the article mapping container.
	/// </summary>
	/// <param name="type">The type.</param>
	/// <returns></returns>
	ArticleMappingContainer CreateOrGetContainer(ArticleMappingContainerType type);

	/// <summary>
	/// Adds the article mapping container.
	/// </summary>
	/// <param name="articleMappingContainer">The article mapping container.</param>
	void AddArticleMappingContainer(ArticleMappingContainer articleMappingContainer);

	/// <summary>
	/// Adds the slotType.
	/// </summary>
	/// <param name="slotType">Type of the slot.</param>
	void AddSlotType(SlotType slotType);
	
	/// <summary>
	/// Adds an slot type to a existing slot type.
	/// </summary>
	/// <param name="parentSlotType">The parent slot type. Composite slot type are not allowed.</param>
	/// <param name="newSlot">The new slot type to add. Composite slot type are allowed.</param>
	void AddSlotType(SlotType parentSlotType, SlotType newSlot);

	/// <summary>
	/// Gets all slot types for article mapping.
	/// </summary>
	/// <returns></returns>
	IEnumerable<SlotType> GetAllSlotTypes();

	/// <summary>
	/// Gets all sides which are associated with an accessory mapping.
	/// </summary>
	/// <param name="mapping">The accessory mapping.</param>
	/// <returns></returns>
	IEnumerable<SlotType> GetSlotTypesForArticleMapping(ArticleMapping mapping);

	/// <summary>
	/// Creates a new association between the slot type and article mapping.
	/// </summary>
	/// <param name="mapping">The module mapping.</param>
	/// <param name="slot">The slot.</param>
	/// <param name="name">Name of the side.</param>
	/// <param name="sorting">The sorting.</param>
	/// <param name="data">The geometry data.</param>
	void CreateNewSlotTypesAssociationIfNotExists(ArticleMapping mapping, SlotType slot, string name, int sorting, GeometryData data);

	/// <summary>
	/// Gets the slot types association.
	/// </summary>
	/// <param name="slot">The slot.</param>
	/// <param name="mapping">The accessory.</param>
	/// <returns></returns>
	SlotTypesAssociation GetSlotTypesAssociation(SlotType slot, ArticleMapping mapping);

	/// <summary>
	/// Gets the container for article mapping.
	/// </summary>
	/// <param name="mapping">The accessory.</param>
	/// <returns></returns>
	ArticleMappingContainer GetContainerForArticleMapping(ArticleMapping mapping);

	/// <summary>
	/// Gets all slot type associations for article mapping.
	/// </summary>
	/// <param name="mapping">The accessory.</param>
	/// <returns></returns>
	IEnumerable<SlotTypesAssociation> GetAllSlotTypeAssociationsForArticleMapping(ArticleMapping mapping);

	/// <summary>
	/// Clears the old association between slot type and accessory.
	/// </summary>
	/// <param name="mapping">The accessory.</param>
	/// <param name="slotType">The slot type</param>
	void DisconnectArticleMappingFromSlotType(ArticleMapping mapping, SlotType slotType);

	/// <summary>
	/// Gets all mapping containers.
	/// </summary>
	/// <param name="articleMappingContainerType">Type of the mapping container.</param>
	/// <returns></returns>
	IEnumerable<ArticleMappingContainer> GetAllMappingContainers(ArticleMappingContainerType articleMappingContainerType);

	/// <summary>
	/// Gets all accessory mappings for container.
	/// </summary>
	/// <param name="articleMappingContainer">The accessory matrix.</param>
	/// <returns></returns>
	IEnumerable<ArticleMapping> GetAllAccessoryMappingsForContainer(ArticleMappingContainer articleMappingContainer);

	/// <summary>
	/// Gets all module mappings for container.
	/// </summary>
	/// <param name="articleMappingContainer">The accessory matrix.</param>
	/// <returns></returns>
	IEnumerable<ArticleMapping> GetAllModuleMappingsForContainer(ArticleMappingContainer articleMappingContainer);

	/// <summary>
	/// Gets all article mappings of an article.
	/// </summary>
	/// <param name="articleMlfb">The order number of the article.</param>
	/// <param name="mappingTypeToFind">The mapping type to find.</param>
	/// <param name="containerType">The container type.</param>
	/// <returns></returns>
	IEnumerable<ArticleMapping> GetAllArticleMappingsForArticle(string articleMlfb, ArticleMappingType mappingTypeToFind, ArticleMappingContainerType containerType);

	/// <summary>
	/// Associates an article mapping to a slot type.
	/// </summary>
	/// <param name="mapping">The module mapping.</param>
	/// <param name="slotType">The side.</param>
	void ConnectArticleMappingToSlotType(ArticleMapping mapping, SlotType slotType);

	/// <summary>
	/// Gets all allowed sides for module mapping.
	/// </summary>
	/// <param name="moduleMapping">The module mapping.</param>
	/// <returns></returns>
	IEnumerable<SlotType> GetNowAllowedSlotTypesForModuleMapping(ArticleMapping moduleMapping);

	/// <summary>
	/// Determines whether the side is already connected to the accessory mapping.
	/// </summary>
	/// <param name="mapping">The accessory mapping.</param>
	/// <param name="slotType">The side.</param>
	/// <returns>
	///   <c>true</c> if the specified side] is side connected to the accessory; otherwise, <c>false</c>.
	/// </returns>
	bool IsArticleMappingConnectedToSlotType(ArticleMapping mapping, SlotType slotType);

	/// <summary>
	/// Determines whether [has side child] [the specified side].
	/// </summary>
	/// <param name="slotType">Type of the slot.</param>
	/// <returns>
	///   <c>true</c> if [has side child] [the specified side]; otherwise, <c>false</c>.
	/// </returns>
	bool HasSlotChildSlots(SlotType slotType);

	/// <summary>
	/// Determines whether [has side parent side] [the specified side type].
	/// </summary>
	/// <param name="slotType">Type of the slot.</param>
	/// <returns>
	///   <c>true</c> if [has side parent side] [the specified side type]; otherwise, <c>false</c>.
	/// </returns>
	bool HasSlotParentSlot(SlotType slotType);

	/// <summary>
	/// Gets all associations between slot types or article mappings.
	/// </summary>
	/// <typeparam name="T">The association type.</typeparam>
	/// <returns></returns>
	IEnumerable<T> GetIdentifiableAssociations<T>() where T : IdentifiableAssociation;

	/// <summary>
	/// Gets all associations which are directed to a input element, selected by type and predicate.
	/// </summary>
	/// <typeparam name="T">The association type.</typeparam>
	/// <param name="inputElement">The input element.</param>
	/// <param name="aggregationType">A flag to filter for type.</param>
	/// <returns></returns>
	IEnumerable<T> GetIncomingAssociations<T>(InputElement inputElement, AggregationType aggregationType = default)
		where T : IdentifiableAssociation;
	
	/// <summary>
	/// Gets all associations which are directed to a input element, selected by type and predicate.
	/// </summary>
	/// <typeparam name="T">The association type.</typeparam>
	/// <param name="inputElement">The input element.</param>
	/// <param name="predicate">A flag to filter for type.</param>
	/// <returns></returns>
	IEnumerable<T> GetIncomingAssociations<T>(InputElement inputElement, Func<T, bool> predicate) where T : IdentifiableAssociation;

	/// <summary>
	/// Gets all associations which points from a input element, selected by type and predicate.
	/// </summary>
	/// <typeparam name="T">The association type</typeparam>
	/// <param name="inputElement">The input element.</param>
	/// <returns></returns>
	IEnumerable<T> GetOutgoingAssociations<T>(InputElement inputElement)
		where T : IdentifiableAssociation;

	/// <summary>
	/// Gets all associations which points from a input element, selected by type and predicate.
	/// </summary>
	/// <typeparam name="T">The association type</typeparam>
	/// <param name="inputElement">The input element.</param>
	/// <param name="predicate">The predicate for filtering.</param>
	/// <returns></returns>
	IEnumerable<T> GetOutgoingAssociations<T>(InputElement inputElement, Func<T, bool> predicate)
		where T : IdentifiableAssociation;

	/// <summary>
	/// Gets all orderd articles.
	/// </summary>
	IEnumerable<Article.Article> GetOrderedArticles(ProductDefinitionElement? baseElement = null);

	/// <summary>
	/// Gets all ordered articles and their change to position.
	/// </summary>
	IEnumerable<Tuple<Article.Article, ArticleOptionValue>> GetOrderedArticles(ArticleOption option);

	/// <summary>
	/// Gets all articles.
	/// </summary>
	/// <returns></returns>
	IEnumerable<Article.Article> GetArticles();

	/// <summary>
	/// Gets the article.
	/// </summary>
	/// <param name="articleOptionValue">The article change to position.</param>
	Article.Article GetArticle(ArticleOptionValue articleOptionValue);

	/// <summary>
	/// Gets all article associations for option.
	/// </summary>
	IEnumerable<CountAssociation> GetArticleAssociations(ArticleOption option);

	/// <summary>
	/// Gets all default associations for article option.
	/// </summary>
	IEnumerable<DefaultAssociation> GetArticleOptionAssociations(ArticleOption option);

	/// <summary>
	/// Gets all default associations for option list.
	/// </summary>
	IEnumerable<DefaultAssociation> GetOptionListAssociations(Option option);

	/// <summary>
	/// Gets the article association.
	/// </summary>
	CountAssociation GetArticleAssociation(ArticleOptionValue articleOptionValue);

	/// <summary>
	/// Gets the default option value.
	/// </summary>
	/// <param name="option">The article option.</param>
	/// <returns></returns>
	ArticleOptionValue GetDefaultArticle(ArticleOption option);

	/// <summary>
	/// Gets the article option.
	/// </summary>
	/// <param name="optionValue">The option value.</param>
	/// <returns></returns>
	ArticleOption GetArticleOption(ArticleOptionValue optionValue);

	/// <summary>
	/// Gets all network interfaces for inputElement.
	/// </summary>
	/// <param name="inputElement">The product definition element.</param>
	/// <returns></returns>
	IEnumerable<NetworkInterface> GetNetworkInterfaces(InputElement inputElement);

	/// <summary>
	/// Gets all network ports for inputElement.
	/// </summary>
	/// <param name="networkInterface">The network interface.</param>
	/// <returns></returns>
	IEnumerable<NetworkPort> GetNetworkPorts(NetworkInterface networkInterface);

	/// <summary>
	/// Adds the network interfaces.
	/// </summary>
	/// <param name="parent">The parent delivery element.</param>
	/// <param name="networkInterfaces">The network interfaces.</param>
	void AddNetworkInterface(DeliveryElement parent, params NetworkInterface[] networkInterfaces);

	/// <summary>
	/// Adds the network port.
	/// </summary>
	/// <param name="parent">The parent.</param>
	/// <param name="networkPorts">The network ports.</param>
	void AddNetworkPort(NetworkInterface parent, params NetworkPort[] networkPorts);

	/// <summary>
	/// Gets the line geometry for a slot.
	/// </summary>
	/// <param name="slot">The slot.</param>
	/// <returns></returns>
	string GetLineGeometryForSlot(SlotType slot);

	/// <summary>
	/// Gets all direct child slot types for accessory mapping.
	/// </summary>
	/// <returns></returns>
	IEnumerable<SlotType> GetAllDirectSlotTypes();

	/// <summary>
	/// Adds an association between module and accessory mapping.
	/// </summary>
	/// <param name="moduleMapping">The module mapping.</param>
	/// <param name="accessoryMapping">The accessory mapping.</param>
	/// <param name="associatedName">Name of the associated value.</param>
	void AddArticleMappingConnection(ArticleMapping moduleMapping, ArticleMapping accessoryMapping, string associatedName);

	/// <summary>
	/// Deletes an association between module and accessory mapping.
	/// </summary>
	/// <param name="moduleMapping">The module mapping.</param>
	/// <param name="accessoryMapping">The accessory mapping.</param>
	/// <param name="associatedName">Name of the associated value.</param>
	void DeleteArticleMappingConnection(ArticleMapping moduleMapping, ArticleMapping accessoryMapping, string associatedName);

	/// <summary>
	/// Gets the attached accessory mapping to a module mapping and the choosen associated option value for accessory mapping.
	/// </summary>
	/// <param name="associatedValueName">The associated selected option value name</param>
	/// <param name="moduleMapping">The module mapping.</param>
	IEnumerable<ArticleMapping> GetAttachedAccessoryMappings(ArticleMapping moduleMapping, string associatedValueName);

	/// <summary>
	/// Returns all slot types which are allowed for a composite slot type. Results will only contain the root items if at least one composite slot type is existing.
	/// </summary>
	/// <param name="slotType">The composite slot type.</param>
	/// <returns>New list with new main elements incl. sub elements.</returns>
	IEnumerable<SlotType> GetAllSlotTypesForCompositeSlot(SlotType slotType);

	/// <summary>
	/// Gets all article groups of the product definition.
	/// </summary>
	/// <returns></returns>
	IEnumerable<ArticleGroup> GetArticleGroups();

	/// <summary>
	/// Gets all option values from an option.
	/// </summary>
	/// <param name="option">The option.</param>
	/// <returns></returns>
	IEnumerable<OptionValue> GetOptionValues(Option option);
	
	/// <summary>
	/// 	Gets all option values from an optionList.
	/// </summary>
	/// <param name="option">The option list.</param>
	/// <returns>All option values of the list option.</returns>
	IEnumerable<OptionListValue> GetOptionListValuesFromOption(OptionList option);

	/// <summary>
	/// Gets the product definition of this graph.
	/// </summary>
	/// <returns>The product definition of an graph.</returns>
	ProductDefinition GetProductDefinition();

	/// <summary>
	/// Defines the relationship between a product definition and its selected group.
	/// </summary>
	/// <param name="productDefinition">The product definition.</param>
	/// <param name="selectedProductType">The root group of the selected structure.</param>
	void AddSelectedProductType(ProductDefinition productDefinition, Group selectedProductType);

	/// <summary>
	/// Adds a group, where the relationships for creating an ipc are stored. The relationships will be saved in an group.
	/// </summary>
	/// <param name="ipcProductTypeGroup">The group of ipc properties. Should be an simple group, without assoications.</param>
	/// <param name="ipcProperties">The ipc properties, which should be stored to this graph. Should not be null.</param>
	void AddIpcProperties(Group ipcProductTypeGroup, IpcProperties ipcProperties);

	/// <summary>
	/// Add an allowed pre conifgured ipc to ipc properties graph.
	/// </summary>
	/// <param name="ipcProperties">The ipc properties element, for storing the new precofnigured ipc relationship.</param>
	/// <param name="preConfiguredIpc">The preconfigured ipc element.</param>
	void AddPreConfiguredIpc(IpcProperties ipcProperties, PreConfiguredIpc preConfiguredIpc);

	/// <summary>
	/// Removes the selected product type association from a product definition.
	/// </summary>
	void DeleteSelectedProductType();

	/// <summary>
	/// Deletes all inputElements, which are associated with this graph.
	/// </summary>
	void DeleteProductDefinition();

	/// <summary>
	/// Adds an translated text for a source element, where the translation should be used.
	/// </summary>
	/// <param name="sourceElement">The source element, which use the option list.</param>
	/// <param name="translatedText">The translation element.</param>
	void AddTranslatedText(InputElement sourceElement, TranslatedTextElement translatedText);

	/// <summary>
	/// Adds an product definition to this graph as association.
	/// </summary>
	/// <param name="productDefinition">The product definition, resulting fromt the imported xml.</param>
	/// <param name="defaultGroup">The default templat reference group, which is associated with new added pd.</param>
	void AddProductDefinition(ProductDefinition productDefinition, Group defaultGroup);

	/// <summary>
	/// Adds an product definition to this graph as association. The default template product type group is used.
	/// </summary>
	/// <param name="productDefinition">The product definition, resulting fromt the imported xml.</param>
	void AddProductDefinition(ProductDefinition productDefinition);
}
