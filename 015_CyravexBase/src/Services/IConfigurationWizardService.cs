/*
 * Declares the wizard's contract over product definition graphs. It has queries that read options,
 * groups, articles, defaults and texts from an IXGraph, and commands that create articles, create
 * product types or edit options. It also converts between graphs and lists of graph-path/value
 * dictionaries. The list type GetGraphPathValues returns is the same type that
 * GetProductDefinitionGraph and SetProductDefinitionGraphValues accept, so values read from one
 * graph can be handed to another. Observers are added through RegistOnChangedTrackingService and
 * removed through UnregistOnChangedTrackingService.
 */
using System;
using System.Collections.Generic;
using Cyravex.Base.AppComponents;
using Cyravex.Base.Services.Graphics;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.Services;
using Cyravex.Collections.Generic;
using Cyravex.DesignPatterns;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.XGraph;

namespace Cyravex.Base.Services
{
    public interface IConfigurationWizardService
    {
        string ApplicationName { get; }

        /// <summary>
        /// Three-state counterpart of ConvertToNullableBoolean; NullableBoolValues.Null is 0, so an
        /// unassigned field of that enum reads as Null.
        /// </summary>
        NullableBoolValues ConvertToBooleanEnum(object value);

        bool? ConvertToNullableBoolean(object value);

        void CreateArticle(IXGraph graph, IEnumerable<IArticle> articles, IBusinessObject target);

        void CreateProductTypeWithArticles(
            IXGraph graph,
            IBusinessObject businessObject,
            IEnumerable<IArticle> articles,
            IBusinessObject target);

        IEnumerable<IArticle> EditOption(
            IXGraph graph,
            IBusinessObject option,
            IBusinessObject optionValue,
            object newValue,
            int count);

        ApplicationViewStates GetApplicationViewState();

        IArticle GetArticle(IXGraph graph, IBusinessObject businessObject);

        int GetArticleCount(IXGraph graph, IBusinessObject businessObject);

        IEnumerable<IArticle> GetArticles(IXGraph graph);

        IEnumerable<IArticle> GetArticles(IXGraph graph, IBusinessObject businessObject);

        IEnumerable<IBusinessObject> GetAssistantGroups(IXGraph productDefinitionGraph);

        IBusinessObject GetDefaultValue(IXGraph graph, IBusinessObject option);

        IBusinessObject GetGraphic(IXGraph graph, IBusinessObject option);

        IEnumerable<KeyValuePair<String, IScalarTypeDictionary<string, object>>> GetGraphPathValues(
            IProcessableGraph graph);

        IEnumerable<KeyValuePair<String, IScalarTypeDictionary<string, object>>> GetGraphPathValues(
            IProductDefinitionGraph graph);

        /// <summary>
        /// The default AllGroups is compiled into each caller, so calls that omit the argument keep
        /// passing 0 even if an implementation declares another default; ReturnGroupTypes.All is
        /// the same value.
        /// </summary>
        IEnumerable<IBusinessObject> GetGroups(
            IXGraph graph,
            IBusinessObject businessObject,
            ReturnGroupTypes returnGroupType = ReturnGroupTypes.AllGroups);

        IEnumerable<IBusinessObject> GetListValues(IXGraph graph, IBusinessObject option);

        string GetLocaleText(
            object obj,
            TextTypes textType,
            string preferredProductFamily = null);

        IEnumerable<IBusinessObject> GetOptions(IXGraph graph, IBusinessObject businessObject);

        /// <summary>
        /// Takes a predicate over IBusinessObject in place of the parent business object that the
        /// overload above uses.
        /// </summary>
        IEnumerable<IBusinessObject> GetOptions(IXGraph graph, Func<IBusinessObject, bool> predicate);

        string GetOptionType(IBusinessObject option);

        IBusinessObject GetProductDefinition(IXGraph productDefinitionGraph);

        /// <summary>
        /// Returns IXGraph, unlike the overloads below; restoreError is an out parameter, so an
        /// implementation must assign it on every path that returns normally.
        /// </summary>
        IXGraph GetProductDefinitionGraph(IBusinessObject businessObject, out bool restoreError);

        IProcessableGraph GetProductDefinitionGraph(IBusinessObject businessObject,
            IEnumerable<KeyValuePair<String, IScalarTypeDictionary<string, object>>> graphPathValues,
            out bool restoreError);

        /// <summary>
        /// Same inputs as the overload above but without the restoreError out value.
        /// </summary>
        IProcessableGraph GetProductDefinitionGraph(IBusinessObject businessObject,
            IEnumerable<KeyValuePair<String, IScalarTypeDictionary<string, object>>> graphPathValues);

        /// <summary>
        ///     Takes a xml and returns it as IProductDefinitionGraph
        /// </summary>
        /// <param name="filePath">Path to the xml</param>
        /// <param name="rootElementId">Id of the root element</param>
        /// <returns>Interpreted xml as a IProductDefinitionGraph</returns>
        IProcessableGraph GetProductDefinitionGraph(string filePath, string rootElementId);

        IBusinessObject GetSelectedBusinessObject();

        IEnumerable<Tuple<IBusinessObject, IBusinessObject>> GetSelectionOptionFromAssistantGroup(
            IXGraph graph,
            IBusinessObject businessObject);

        IBusinessObject GetStartGroup(IXGraph graph, IBusinessObject selectedBusinessObject);

        /// <summary>
        /// itemSelectedAction is a callback that receives a string; additionalInfos is typed only
        /// as object, so the declaration puts no limit on what it holds.
        /// </summary>
        ITechnicalCompareArea GetTechnicalCompareArea(
            bool shouldArticleCompare,
            IEnumerable<object> additionalInfos,
            Action<string> itemSelectedAction);

        IEnumerable<Tuple<string, ValueWithUnit>> GetTechnicalDatas(string id);

        IEnumerable<Business.ValueObjects.ITechnicalStructureObject> GetTechnicalStructure(
            string productGroupId);

        bool IsConfigurationIncomplete(IXGraph graph, IBusinessObject target);

        /// <summary>
        /// OptionTypes holds aliases such as List = OptionList, so passing either name tests the
        /// same value.
        /// </summary>
        bool IsOptionType(IBusinessObject option, OptionTypes type);

        bool IsOptionValueType(IBusinessObject optionValue, OptionValueTypes type);

        void RegistOnApplicationStateMachine(object moduleInfo);

        /// <summary>
        /// The filter gets two objects and returns nested sequences; the unregister call takes only
        /// the observer.
        /// </summary>
        void RegistOnChangedTrackingService(
            IObserver observer,
            Func<object, object, IEnumerable<IEnumerable<object>>> notificationFilter);

        void SetDefaultValue(IBusinessObject option, object value);

        bool SetProductDefinitionGraphValues(IProductDefinitionGraph graph,
            IEnumerable<KeyValuePair<String, IScalarTypeDictionary<string, object>>> graphPathValues);

        bool ShowKompaTool(string deviceType);

        void UnregistOnChangedTrackingService(IObserver observer);

        void UpdateSelectedOptions(IXGraph productDefinitionGraph, IBusinessObject businessObject);
        
        void InitializeConditionedActions(IProductDefinitionGraph graph);
        
        /// <summary>
        /// Its parameter has the same type as GetGraphPath's result, so a stored path string can
        /// later be passed back here.
        /// </summary>
        IGraphElement GetByGraphPath(string graphPath);

        /// <summary>
        /// Gibt den Graph-Pfad des gegebenen Elements zurück.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        string GetGraphPath(Business.ProductDefinition.Model.BaseObjects.InputElement element);
    }
}
