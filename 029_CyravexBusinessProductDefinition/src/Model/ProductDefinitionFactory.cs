using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Ipc;
using Cyravex.Business.ProductDefinition.Model.Prices;
using Cyravex.Business.ProductDefinition.Model.Structure;
using System;
using System.Collections.Generic;

namespace Cyravex.Business.ProductDefinition.Model;

/// <summary>
/// Static entry point for building catalogue model objects. Creators that assign an Id
/// (IpcProperties, PreConfiguredIpc) generate a new key on every call. The others leave identity to
/// the constructors.
/// </summary>
public static class ProductDefinitionFactory
{
   /// <summary>
   ///     Creates an <see cref="ActionExpression" /> with the given symbol.
   /// </summary>
   /// <param name="operator">The symbol of the ActionExpression to create.</param>
   /// <returns>The created ActionExpression.</returns>
   public static ActionExpression CreateActionExpression(ActionOperators @operator)
   {
      // Only the operator is set. Operands are attached to the expression elsewhere.
      return new ActionExpression { Operator = @operator };
   }

   /// <summary>
   ///     Creates an <see cref="AccessoryMatrix.ArticleMappingContainer" /> with the given name.
   /// </summary>
   /// <param name="name">The name of the object.</param>
   /// <param name="articleMappingContainerType"></param>
   /// <returns>The created ArticleMappingContainer.</returns>
   public static AccessoryMatrix.ArticleMappingContainer CreateArticleMappingContainer(
      string name,
      ArticleMappingContainerType articleMappingContainerType)
   {
      // The container type is fixed at creation and passed straight to the constructor.
      return new AccessoryMatrix.ArticleMappingContainer(name, articleMappingContainerType);
   }

   /// <summary>
   ///     Creates a CalculatedPrice with the given price in cents and currency.
   /// </summary>
   /// <param name="priceCents">Actual price in cents (e.g. 1000 for 10.00 €)</param>
   /// <param name="priceType">The type of the price to be created.</param>
   /// <param name="currency"></param>
   /// <returns>The created CalculatedPrice.</returns>
   public static Price CreateCalculatedPrice(long priceCents, PriceType priceType, string currency = null)
   {
      // This differs from CreatePrice only in the third constructor argument. Here it is true,
      // which marks the price as calculated rather than regular.
      return new Price(priceCents, priceType, true, currency);
   }

   /// <summary>
   ///     Creates a <see cref="ConditionedAction" /> with the given name.
   /// </summary>
   /// <param name="name">The name of the object.</param>
   /// <returns>The created ConditionedAction.</returns>
   public static ConditionedAction CreateConditionedAction(string name)
   {
      return new ConditionedAction(name);
   }

   /// <summary>
   ///     Creates a <see cref="ConditionedActionGroup" /> with the given name.
   /// </summary>
   /// <param name="name">The name of the object.</param>
   /// <returns>The created ConditionedActionGroup.</returns>
   public static ConditionedActionGroup CreateConditionedActionGroup(string name)
   {
      return new ConditionedActionGroup(name);
   }

   /// <summary>
   ///     Creates a <see cref="ConditionExpression" /> with the given symbol.
   /// </summary>
   /// <param name="operator">The symbol of the ActionExpression.</param>
   /// <returns>The created ConditionExpression.</returns>
   public static ConditionExpression CreateConditionExpression(CompareOperators @operator)
   {
      // The compare operator is fixed at construction.
      return new ConditionExpression(@operator);
   }

   /// <summary>
   ///     Creates a <see cref="CountArticlesOperand" /> with the given regex operand.
   /// </summary>
   /// <param name="regex">Text the count article operand shall look after.</param>
   /// <param name="position">The <see cref="OperandPositions" /> position of the operand.</param>
   /// <returns>The created CountArticlesOperand.</returns>
   public static Operand CreateCountArticlesOperand(ArticleOption articleOption, string regex, Expression expression, OperandPositions position)
   {
      // The regex text is stored as the operand's ConstantValue. Target is the article option
      // whose articles are counted, and Source is the owning expression.
      Operand countArticlesOperand = new CountArticlesOperand(position) { ConstantValue = regex, Source = expression, Target = articleOption };
      return countArticlesOperand;
   }

   /// <summary>
   ///     Creates a <see cref="Group" /> with the given name.
   /// </summary>
   /// <param name="name">The name of the object.</param>
   /// <param name="visible">Flag if the group shall be visible.</param>
   /// <param name="active">Flag if the group is active</param>
   /// <returns>The created Group.</returns>
   public static Group CreateGroup(string name, bool active = false, bool visible = false)
   {
      // Both flags default to false, so a group created without arguments starts inactive and
      // hidden.
      return new Group(name, active, visible);
   }

   /// <summary>
   /// Deserializes a dictionary to a object instance of <paramref name="objectType"/>
   /// </summary>
   /// <typeparam name="T">The type to return.</typeparam>
   /// <param name="properties">The dictionary to deserialize.</param>
   /// <returns>If deserialization was successful, an object of type <typeparamref name="T"/>, otherwise null.</returns>
   public static T CreateInstanceOfType<T>(Dictionary<string, object> properties)
   {
      // The cast unboxes or casts the helper's result. If T is a reference type, a null result
      // gives null. If T is a non-nullable value type, a null result throws a
      // NullReferenceException. A result of another type throws an InvalidCastException.
      return (T)BoCreationHelper.TryDeserializeWithReflection(properties, typeof(T));
   }

   /// <summary>
   /// Deserializes a dictionary to a object instance of <paramref name="objectType"/>
   /// </summary>
   /// <param name="objectType">The type of the object to instance.</param>
   /// <param name="properties">The dictionary to deserialize.</param>
   /// <returns>If deserialization was successful, an instance of <paramref name="objectType"/>, otherwise null.</returns>
   public static object CreateInstanceOfType(Type objectType, Dictionary<string, object> properties)
   {
      // Returns whatever the helper yields, possibly null, without checking that it is an instance
      // of objectType.
      return BoCreationHelper.TryDeserializeWithReflection(properties, objectType);
   }

   /// <summary>
   ///     Creates a <see cref="IpcProperties" /> with the given mlfb and EPriceFactor.
   /// </summary>
   /// <param name="basicEquipment">The MLFB of the basic equipment of the IPC.</param>
   /// <param name="ePriceFactor">The EPriceFactor of the IPCProperties.</param>
   /// <returns>The created IpcProperties.</returns>
   public static IpcProperties CreateIpcProperties(string basicEquipment, double ePriceFactor)
   {
      // Each call draws a fresh key from KeyGenerator, so two properties with the same equipment
      // and factor still get different Ids. Most other creators here leave Id to the constructor.
      IpcProperties ipcProperties = new(basicEquipment, ePriceFactor) { Id = KeyGenerator.GenerateKey() };
      return ipcProperties;
   }

   /// <summary>
   ///     Creates one of the possible four Operand types for the left side of the expression.
   /// </summary>
   /// <param name="operandTarget">The defined target of the Operand.</param>
   /// <param name="operandKey">The defined Key of the Operand.</param>
   /// <param name="templateInstanceIndex">The defined templateInstanceIndex if it contains one, null if not.</param>
   /// <param name="expression">The expression the Operand is child of.</param>
   /// <returns>The created Operand.</returns>
   public static Operand CreateLeftOperand(
      object operandTarget,
      string operandKey,
      int? templateInstanceIndex,
      Expression expression)
   {
      // The fallback 0 is only for the compiler. The index is passed on only in branches where
      // templateInstanceIndex has a value, so a missing index always produces a plain operand,
      // never one with index 0.
      int index = templateInstanceIndex ?? 0;
      // A null operandTarget matches no type pattern and falls to the default branch. There
      // ToString() throws a NullReferenceException, so callers must pass a non-null target.
      switch (operandTarget)
      {
         // Only an InputElement target keeps operandKey as the operand's Key. Every other target
         // is turned into a constant-value operand, and operandKey is not used.
         case Model.BaseObjects.InputElement inputElementTarget:
            {
               if (!templateInstanceIndex.HasValue)
               {
                  // Left operands always get sorting 0 here, whatever the other operands of the
                  // expression use.
                  return CreateOperand(OperandPositions.Left, inputElementTarget, operandKey, expression, 0);
               }

               return CreateTemplateInstanceIndexOperand(OperandPositions.Left, inputElementTarget, operandKey,
                                                         expression, 0, index);
            }
         default:
            {
               // Any non-InputElement target, such as a number or enum, becomes its ToString()
               // text. The rule engine then sees it as a string constant. For example, 5 becomes
               // "5".
               string operand = operandTarget.ToString();

               if (!templateInstanceIndex.HasValue)
               {
                  return CreateOperand(OperandPositions.Left, operand, expression, 0);
               }

               return CreateTemplateInstanceIndexOperand(OperandPositions.Left, operand, expression, 0, index);
            }
      }
   }


   /// <summary>
   ///     Creates a <see cref="LogicalOperator" /> with the given symbol.
   /// </summary>
   /// <param name="operator">The symbol of the LogicalOperand.</param>
   /// <returns>The created LogicalOperator.</returns>
   public static LogicalOperator CreateLogicalOperator(LogicalOperators @operator)
   {
      // The logical operator is fixed at construction.
      return new LogicalOperator(@operator);
   }

   /// <summary>
   ///     Creates a <see cref="Operand" /> with the related <see cref="Expression" /> and a corresponding
   ///     <see cref="InputElement" />.
   /// </summary>
   /// <param name="position">The <see cref="OperandPositions" /> position of the operand.</param>
   /// <param name="inputElement">The <see cref="InputElement" /> the operand shall deal with.</param>
   /// <param name="propertyName">The property name of the corresponding <see cref="InputElement" /> or <see cref="OptionList" />.</param>
   /// <param name="expression">The <see cref="Expression" /> related to the operand.</param>
   /// <param name="sorting">The element sorting.</param>
   /// <returns>The created Operand.</returns>
   public static Operand CreateOperand(OperandPositions position,
                                       Model.BaseObjects.InputElement inputElement,
                                       string propertyName,
                                       Expression expression,
                                       int sorting)
   {
      // Key is the property name read from the input element, and Sorting fixes the operand's
      // order within its expression.
      Operand operand = new Operand(position) { Source = expression, Target = inputElement, Key = propertyName, Sorting = sorting };
      return operand;
   }

   /// <summary>
   ///     Creates a <see cref="Operand" /> with a constant value and the corresponding <see cref="Expression" />.
   /// </summary>
   /// <param name="position">The <see cref="OperandPositions" /> position of the operand.</param>
   /// <param name="constantValue">The constant value of the operand.</param>
   /// <param name="expression">The <see cref="Expression" /> related to the operand.</param>
   /// <param name="sorting">The element sorting.</param>
   /// <returns>The created Operand.</returns>
   public static Operand CreateOperand(OperandPositions position,
                                       string constantValue,
                                       Expression expression,
                                       int sorting)
   {
      // A constant operand has no element to point at, so its Target is the owning expression
      // itself. Source and Target are the same object.
      Operand operand = new Operand(position, constantValue) { Source = expression, Target = expression, Sorting = sorting };
      return operand;
   }

   /// <summary>
   ///     Creates a <see cref="OptionBool" /> with the given name.
   /// </summary>
   /// <param name="name">The name of the option.</param>
   /// <param name="defaultValue">The default value of the option.</param>
   /// <returns>The created OptionBool.</returns>
   public static OptionBool CreateOptionBool(string name, bool? defaultValue = false)
   {
      // The default value is nullable, so callers can pass null for "no default". Omitting the
      // argument gives false.
      return new OptionBool(name, defaultValue);
   }

   /// <summary>
   ///     Creates a <see cref="OptionList" /> with the given name.
   /// </summary>
   /// <param name="name">The name of the option.</param>
   /// <returns>The created OptionList.</returns>
   public static OptionList CreateOptionList(string name)
   {
      return new OptionList(name);
   }

   /// <summary>
   ///     Creates a <see cref="OptionNumber" /> with the given name.
   /// </summary>
   /// <param name="name">The name of the option.</param>
   /// <param name="defaultValue">The default value of the option.</param>
   /// <returns>The created OptionNumber.</returns>
   public static OptionNumber CreateOptionNumber(string name, double defaultValue = 0)
   {
      // Omitting the default gives 0.
      return new OptionNumber(name, defaultValue);
   }

   /// <summary>
   ///     Creates a <see cref="OptionText" /> with the given name.
   /// </summary>
   /// <param name="name">The name of the option.</param>
   /// <param name="defaultValue">The default value of the option.</param>
   /// <returns>The created OptionText.</returns>
   public static OptionText CreateOptionText(string name, string defaultValue = null)
   {
      // Omitting the default passes null to the constructor.
      return new OptionText(name, defaultValue);
   }

   /// <summary>
   ///     Creates a <see cref="OptionStubGraphic" /> with the given name.
   /// </summary>
   /// <param name="name">The name of the option.</param>
   /// <param name="defaultValue">The default value of the option.</param>
   /// <returns>The created OptionStubGraphic.</returns>
   public static OptionStubGraphic CreateOptionStubGraphic(string name, string defaultValue = null)
   {
      // Omitting the default passes null to the constructor.
      return new OptionStubGraphic(name, defaultValue);
   }

   /// <summary>
   ///     Creates a <see cref="PreConfiguredIpc" /> with the given name.
   /// </summary>
   /// <param name="name">The name of the PreConfiguredIpc.</param>
   /// <param name="mlfb">The comma separated MLFB of the PreConfiguredIpc.</param>
   /// <param name="isOptional">Flag if the PreConfiguredIpc is optional.</param>
   /// <returns>The created PreConfiguredIpc.</returns>
   public static PreConfiguredIpc CreatePreConfiguredIpc(string name, string mlfb, bool isOptional)
   {
      // A new Id is generated on every call, as for IpcProperties. Creating the same preset twice
      // yields two distinct objects.
      return new PreConfiguredIpc(name, mlfb, isOptional) { Id = KeyGenerator.GenerateKey() };
   }

   /// <summary>
   ///     Creates a Price with the given price in cents and currency.
   /// </summary>
   /// <param name="priceCents">Actual price in cents (e.g. 1000 for 10.00 €)</param>
   /// <param name="priceType">The type of the price to be created.</param>
   /// <param name="currency"></param>
   /// <returns>The created RegularPrice.</returns>
   public static Price CreatePrice(long priceCents, PriceType priceType, string currency = null)
   {
      // The third constructor argument is false, which marks a regular price. A null currency is
      // passed to the Price constructor unchanged.
      return new Price(priceCents, priceType, false, currency);
   }

   /// <summary>
   ///     Creates a <see cref="PriceGroup" /> with the given name, note and headquarter flag.
   /// </summary>
   /// <param name="name">The name of the object.</param>
   /// <param name="note">The note of the object.</param>
   /// <param name="isHeadquarter">The flag if the pricegroup represents the headquarter.</param>
   /// <param name="hexColor">The hex color string of the pricegroup color mapping.</param>
   /// <returns>The created PriceGroup.</returns>
   public static PriceGroup CreatePriceGroup(string name, string note, bool isHeadquarter, string hexColor)
   {
      // The hex color is passed through unchanged. Its format is not checked here.
      return new PriceGroup(name, note, isHeadquarter, hexColor);
   }

   /// <summary>
   ///     Creates a ProductDefinition.
   /// </summary>
   /// <returns>The created ProductDefinition.</returns>
   public static ProductDefinition CreateProductDefinition()
   {
      // Returns an empty definition. Groups, options and rules are added afterwards.
      return new ProductDefinition();
   }

   /// <summary>
   ///     Creates a <see cref="Operand" /> with the related <see cref="Expression" /> and a corresponding
   ///     <see cref="InputElement" />.
   /// </summary>
   /// <param name="position">The <see cref="OperandPositions" /> position of the operand.</param>
   /// <param name="inputElement">The <see cref="InputElement" /> the operand shall deal with.</param>
   /// <param name="propertyName">The property name of the corresponding <see cref="InputElement" /> or <see cref="OptionList" />.</param>
   /// <param name="expression">The <see cref="Expression" /> related to the operand.</param>
   /// <param name="sorting">The element sorting order.</param>
   /// <param name="additionalInfo">The additional info for the input element e.g additional output text.</param>
   /// <param name="setIndex">Indicates whether template instance Index is used.</param>
   /// <returns>The created Operand.</returns>
   public static Operand CreateProductInformationOperand(OperandPositions position,
                                                         Model.BaseObjects.InputElement inputElement,
                                                         string propertyName,
                                                         Expression expression,
                                                         int sorting, string additionalInfo, bool setIndex)
   {
      // Target is the input element and Key selects its property. additionalInfo and setIndex go
      // to the constructor, not through the initializer.
      ProductInformationOperand operand = new ProductInformationOperand(position, additionalInfo, setIndex) { Source = expression, Target = inputElement, Key = propertyName, Sorting = sorting };
      return operand;
   }

   /// <summary>
   ///     Creates a <see cref="Operand" /> with a constant value and the corresponding <see cref="Expression" />.
   /// </summary>
   /// <param name="position">The <see cref="OperandPositions" /> position of the operand.</param>
   /// <param name="constantValue">The constant value of the operand.</param>
   /// <param name="expression">The <see cref="Expression" /> related to the operand.</param>
   /// <param name="sorting">The element sorting order.</param>
   /// <param name="additionalInfo">The additional info for the input element e.g additional output text.</param>
   /// <param name="setIndex">Indicates whether template instance Index is used.</param>
   /// <returns>The created Operand.</returns>
   public static Operand CreateProductInformationOperand(OperandPositions position, string constantValue,
                                                         Expression expression, int sorting, string additionalInfo, bool setIndex)
   {
      // As with plain constant operands, Target is the owning expression, because a constant has
      // no input element.
      ProductInformationOperand productInformationOperand = new ProductInformationOperand(position, constantValue, additionalInfo, setIndex) { Source = expression, Target = expression, Sorting = sorting };
      return productInformationOperand;
   }

   /// <summary>
   ///     Creates a <see cref="Operand" /> with a constant value and the corresponding <see cref="Expression" />.
   /// </summary>
   /// <param name="position">The <see cref="OperandPositions" /> position of the operand.</param>
   /// <param name="constantValue">The constant value of the operand.</param>
   /// <param name="expression">The <see cref="Expression" /> related to the operand.</param>
   /// <param name="sorting">The element sorting.</param>
   /// <param name="templateInstanceIndex">The template instance index of this operand.</param>
   /// <returns>The created Operand.</returns>
   public static Operand CreateTemplateInstanceIndexOperand(OperandPositions position,
                                                            string constantValue,
                                                            Expression expression,
                                                            int sorting,
                                                            int templateInstanceIndex)
   {
      // Source and Target are both the expression, as for the other constant operands.
      TemplateInstanceIndexOperand templateInstanceIndexOperand = new TemplateInstanceIndexOperand(position, templateInstanceIndex) { ConstantValue = constantValue, Source = expression, Target = expression, Sorting = sorting };
      return templateInstanceIndexOperand;
   }

   /// <summary>
   ///     Creates a <see cref="Operand" /> with a constant value and the corresponding <see cref="Expression" />
   /// </summary>
   /// <param name="position">The <see cref="OperandPositions" /> position of the operand.</param>
   /// <param name="inputElement">The <see cref="InputElement" /> the operand shall deal with.</param>
   /// <param name="propertyName">The property name of the corresponding <see cref="InputElement" /> or <see cref="OptionList" />.</param>
   /// <param name="expression">The <see cref="Expression" /> related to the operand.</param>
   /// <param name="sorting">The element sorting.</param>
   /// <param name="templateInstanceIndex">The template instance index of this operand.</param>
   /// <returns>The created Operand.</returns>
   public static Operand CreateTemplateInstanceIndexOperand(OperandPositions position,
                                                            Model.BaseObjects.InputElement inputElement,
                                                            string propertyName,
                                                            Expression expression,
                                                            int sorting,
                                                            int templateInstanceIndex)
   {
      // The index goes to the constructor, and Key names the property of the input element that is
      // read at that template instance.
      TemplateInstanceIndexOperand templateInstanceIndexOperand = new TemplateInstanceIndexOperand(position, templateInstanceIndex)
      {
         Source = expression,
         Target = inputElement,
         Key = propertyName,
         Sorting = sorting
      };
      return templateInstanceIndexOperand;
   }


   /// <summary>
   /// Creates a <see cref="Model.BaseObjects.TranslatedTextElement"/>.
   /// </summary>
   /// <param name="textProperty">Defines the localized property</param>
   /// <param name="translation">The text after localization</param>
   /// <returns>The created <see cref="Model.BaseObjects.TranslatedTextElement"/>.</returns>
   public static Model.BaseObjects.TranslatedTextElement CreateTranslatedTextElement(string textProperty, string translation)
   {
      // No language identifier is passed, so the constructor decides which language this entry
      // belongs to.
      return new Model.BaseObjects.TranslatedTextElement(textProperty, translation);
   }

   /// <summary>
   /// Creates a <see cref="Model.BaseObjects.TranslatedTextElement"/>.
   /// </summary>
   /// <param name="textProperty">Defines the localized property</param>
   /// <param name="translation">The text after localization</param>
   /// <param name="languageIdentifier">The language to be defined in ISO 639 or IANA</param>
   /// <returns>The created <see cref="Model.BaseObjects.TranslatedTextElement"/>.</returns>
   public static Model.BaseObjects.TranslatedTextElement CreateTranslatedTextElement(string textProperty, string languageIdentifier, string translation)
   {
      // The parameter order differs from the constructor's. The factory takes languageIdentifier
      // second, while the constructor takes it third, after translation. Swapping them here would
      // store the language as the text.
      return new Model.BaseObjects.TranslatedTextElement(textProperty, translation, languageIdentifier);
   }
}
