/*
 * Builds product-definition graph elements from attribute dictionaries parsed from XML. For a
 * requested element type, ResolveConstructorFunc returns a delegate that creates a new instance
 * from that dictionary. Most delegates ignore the dictionary and call a parameterless constructor.
 * Others read a Name through GetName, or an operand position through GetOperandPosition, which
 * raises InvalidXmlException on a missing or invalid Position value. Any type not matched raises
 * UnknownBusinessObjectException, and the constructor only forwards its arguments to
 * GraphElementFactoryBase.
 */
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.AccessoryMatrix;
using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Exceptions;
using Cyravex.Business.ProductDefinition.Model.Graphics;
using Cyravex.Business.ProductDefinition.Model.Ipc;
using Cyravex.Business.ProductDefinition.Model.Prices;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Graph;
using Cyravex.XGraph;
using Cyravex.Xml;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Cyravex.Business.ProductDefinition.Model
{
    using Condition = Cyravex.Business.ProductDefinition.Model.ConditionedActions.Condition;
    /// <summary>
    /// Provides functionalities to create Products-definition (<see cref="IProductDefinitionGraph"/>)-elements 
    /// which can be deserialized from the given senconfig-xml based on the pdt-specification. 
    /// </summary>
    public class GraphElementFactory : GraphElementFactoryBase
    {
        /// <summary>
        /// Both arguments go unchanged to GraphElementFactoryBase; this class keeps no state of its
        /// own.
        /// </summary>
        public GraphElementFactory(Type type, IEnumerable<PropertyInfo> settableProperties) : base(type, settableProperties)
        {
        }
        #region -> resolving helper

        /// <summary>
        /// Returns the Name attribute as a string, or null when the dictionary has no Name entry or
        /// its value is not a string. A Name value of 5 stored as an int therefore yields null, so
        /// name-taking constructors must cope with a null name.
        /// </summary>
        private static string GetName(IDictionary<string, object> properties)
        {
            return properties.TryGetValue("Name", out object name) ? name as string : null;
        }

        /// <summary>
        /// Reads the Position attribute and turns it into an OperandPositions value for the operand
        /// constructors. It runs each time an operand delegate is invoked, so a bad Position
        /// surfaces when the element is built, not when its delegate is resolved.
        /// </summary>
        private static OperandPositions GetOperandPosition(IDictionary<string, object> properties)
        {
            var position = properties["Position"];
            // A Position entry whose value is null is reported as a missing attribute rather than
            // passed on to the converter.
            if (position == null)
            {
                throw new InvalidXmlException("Missing Position-attribute for Operand.");
            }

            // The value's string form goes through the TypeDescriptor converter registered for
            // OperandPositions. Only a result that is an OperandPositions is returned; any other
            // result falls through to the invalid-value exception.
            if (TypeDescriptor.GetConverter(typeof(OperandPositions)).ConvertFromString(position.ToString()) is OperandPositions invertedOperandPosition)
            {
                return invertedOperandPosition;
            }

            throw new InvalidXmlException("Invalid value of Position-attribute.");
        }

        #endregion

        #region -> IGraphElementFactory Members
        /// <summary>
        /// Picks the creation delegate by exact type equality, so a subclass of a listed type does
        /// not match and ends in the exception at the bottom. Because each check compares against
        /// one distinct type, their order does not change the result. The delegate is returned
        /// unevaluated and reads the attribute dictionary only when the caller invokes it.
        /// </summary>
        protected override Func<IDictionary<string, object>, IGraphElement> ResolveConstructorFunc(Type type)
        {
            if (type == typeof(Operand))
            {
                // The four operand types here (Operand, ProductInformationOperand,
                // TemplateInstanceIndexOperand and CountArticlesOperand) all take their position
                // from the Position attribute through the same helper.
                return properties => new Operand(GetOperandPosition(properties));
            }

            if (type == typeof(DefaultAssociation))
            {
                return _ => new DefaultAssociation();
            }

            if (type == typeof(IdentifiableAssociation))
            {
                return _ => new IdentifiableAssociation();
            }

            if (type == typeof(Condition))
            {
                return _ => new Condition();
            }

            if (type == typeof(ActionAssociation))
            {
                return _ => new ActionAssociation();
            }

            if (type == typeof(IpcAssociation))
            {
                return _ => new IpcAssociation();
            }

            if (type == typeof(SelectedProductTypeAssociation))
            {
                return _ => new SelectedProductTypeAssociation();
            }

            if (type == typeof(CountAssociation))
            {
                return _ => new CountAssociation();
            }

            if (type == typeof(TemplateAssociation))
            {
                return _ => new TemplateAssociation();
            }

            if (type == typeof(MappingAssociation))
            {
                return _ => new MappingAssociation();
            }

            if (type == typeof(ProductInformationOperand))
            {
                return properties => new ProductInformationOperand(GetOperandPosition(properties));
            }

            if (type == typeof(TemplateInstanceIndexOperand))
            {
                return properties => new TemplateInstanceIndexOperand(GetOperandPosition(properties));
            }

            // Named elements such as Group receive the Name attribute through GetName, which may
            // be null when the attribute is absent or not a string.
            if (type == typeof(Group))
            {
                return properties => new Group(GetName(properties));
            }

            // These constructors receive their own type name as a string via nameof, together with
            // true, and never consult the attribute dictionary.
            if (type == typeof(IpcProperties))
            {
                return _ => new IpcProperties(nameof(IpcProperties), true);
            }

            if (type == typeof(PreConfiguredIpc))
            {
                return _ => new PreConfiguredIpc(nameof(PreConfiguredIpc), true);
            }

            if (type == typeof(Price))
            {
                return _ => new Price(nameof(Price), true);
            }

            if (type == typeof(PriceGroup))
            {
                return _ => new PriceGroup();
            }

            if (type == typeof(PriceOperationAssociation))
            {
                return _ => new PriceOperationAssociation();
            }

            if (type == typeof(ProductDefinition))
            {
                return _ => new ProductDefinition();
            }

            if (type == typeof(OptionBool))
            {
                return properties => new OptionBool(GetName(properties));
            }

            if (type == typeof(OptionList))
            {
                return properties => new OptionList(GetName(properties));
            }

            if (type == typeof(OptionListValue))
            {
                return _ => new OptionListValue();
            }

            if (type == typeof(OptionNumber))
            {
                return properties => new OptionNumber(GetName(properties));
            }

            if (type == typeof(OptionText))
            {
                return properties => new OptionText(GetName(properties));
            }
            if (type == typeof(OptionStubGraphic))
            {
                return properties => new OptionStubGraphic(GetName(properties));
            }

            // The class is written as Article.Article because, inside this namespace, the bare
            // name Article resolves to the Model.Article namespace rather than to the class.
            if (type == typeof(Article.Article))
            {
                return _ => new Article.Article();
            }

            if (type == typeof(ArticleGroup))
            {
                return properties => new ArticleGroup(GetName(properties));
            }

            if (type == typeof(LogicalOperator))
            {
                return _ => new LogicalOperator();
            }

            if (type == typeof(ConditionExpression))
            {
                return _ => new ConditionExpression();
            }

            if (type == typeof(ActionExpression))
            {
                return _ => new ActionExpression();
            }

            if (type == typeof(ConditionedAction))
            {
                return properties => new ConditionedAction(GetName(properties));
            }

            if (type == typeof(ArticleOption))
            {
                return properties => new ArticleOption(GetName(properties));
            }

            if (type == typeof(HeaderOption))
            {
                return properties => new HeaderOption(GetName(properties));
            }

            if (type == typeof(InformationOption))
            {
                return properties => new InformationOption(GetName(properties));
            }

            if (type == typeof(ArticleOptionValue))
            {
                return properties => new ArticleOptionValue(GetName(properties));
            }

            if (type == typeof(GraphicOption))
            {
                return properties => new GraphicOption(GetName(properties));
            }

            if (type == typeof(GraphicArea))
            {
                return properties => new GraphicArea(GetName(properties));
            }

            if (type == typeof(Graphic))
            {
                return properties => new Graphic(GetName(properties));
            }

            if (type == typeof(ConditionedActionGroup))
            {
                return properties => new ConditionedActionGroup(GetName(properties));
            }

            if (type == typeof(TranslatedTextElement))
            {
                return _ => new TranslatedTextElement();
            }

            if (type == typeof(NetworkInterface))
            {
                return _ => new NetworkInterface(nameof(NetworkInterface), true);
            }

            if (type == typeof(NetworkPort))
            {
                return _ => new NetworkPort(nameof(NetworkPort), true);
            }

            if (type == typeof(CountArticlesOperand))
            {
                return properties => new CountArticlesOperand(GetOperandPosition(properties));
            }

            if (type == typeof(PropertyValueList))
            {
                return properties => new PropertyValueList(GetName(properties));
            }

            // ArticleMapping, ArticleMappingContainer and SlotType combine both patterns, taking
            // the Name attribute first and then their own type name and true.
            if (type == typeof(ArticleMapping))
            {
                return properties => new ArticleMapping(GetName(properties), nameof(ArticleMapping), true);
            }

            if (type == typeof(ArticleMappingContainer))
            {
                return properties => new ArticleMappingContainer(GetName(properties), nameof(ArticleMappingContainer), true);
            }

            if (type == typeof(SlotType))
            {
                return properties => new SlotType(GetName(properties), nameof(SlotType), true);
            }

            if (type == typeof(DynamicOptionListAssociation))
            {
                return _ => new DynamicOptionListAssociation();
            }

            if (type == typeof(SlotTypesAssociation))
            {
                return _ => new SlotTypesAssociation(nameof(SlotTypesAssociation), true);
            }

            if (type == typeof(ArticleMappingConnection))
            {
                return _ => new ArticleMappingConnection();
            }

            // Every type not listed above ends here. The exception carries only type.Name without
            // its namespace, so unknown types sharing a short name in different namespaces produce
            // the same message.
            throw new UnknownBusinessObjectException(type.Name);
        }
        #endregion
    }
}
