/*
 * Shared base for load feeders. Subclasses supply the devices, the business object that holds the
 * assignment, and the slot calculation. This class derives size, connection type, compatibility
 * and layout flags from the modules of those devices, asking ICompatibilityChecker and
 * IProductService. Size, SlotCount and ConnectionType are computed on first read and kept with no
 * reset, so later device changes do not show in them. Assignment to an infeed system is stored as
 * a string property on the business object and guarded by IsAssignableTo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Keys = Cyravex.Business.SelectionTool.Model.ArticleProperties.Keys;


namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model.LoadFeeders
{
    internal abstract class LoadFeederBase : ILoadFeeder
    {
        /// <summary>
        /// Returned by CalculateSize when the modules fit neither size. IsCompatibleSize rejects
        /// it, so such a feeder is not usable.
        /// </summary>
        private const string InvalidSize = "InvalidSize";
        private const string AssignmentProperty = "AssignedToInfeedSystem";

        private readonly IProductService _productService;
        private readonly ICompatibilityChecker _compatibilityChecker;
        private string? _size;
        private string? _connectionType;
        private int? _slotCount;

        public abstract string Id { get; }
        public abstract string DisplayName { get; }

        protected abstract IBusinessObject BusinessObjectForAssignmentProperty { get; }
        protected abstract IEnumerable<Device> DevicesOfFeeder { get; }
        public abstract int ContactorCount { get; }

        protected abstract int CalculateSlotCount();

        protected LoadFeederBase(ISolutionGraph solutionGraph, IProductService productService, ICompatibilityChecker compatibilityChecker)
        {
            SolutionGraph = solutionGraph;
            _productService = productService;
            _compatibilityChecker = compatibilityChecker;
        }

        protected ISolutionGraph SolutionGraph { get; }

        /// <summary>
        /// Needs a size of S0 or S00 and at least one module whose Mlfb matches a compatible
        /// pattern.
        /// </summary>
        public bool IsUsableForInfeedSystem => HasCompatibleSize() && HasCompatibleArticle();

        public string Size => _size ??=  CalculateSize();

        public int SlotCount => _slotCount ??= CalculateSlotCount();

        public string ConnectionType => _connectionType ??= FindConnectionType();

        /// <summary>
        /// Empty string when the property is unset or is not a string.
        /// </summary>
        public string AssignedToInfeedSystemId => BusinessObjectForAssignmentProperty.GetProperty(AssignmentProperty) as string ?? string.Empty;

        public bool RequiresSeparateLayout => DevicesOfFeeder.SelectMany(d => d.GetArticlesAll<Module>(SolutionGraph)).Any(_compatibilityChecker.RequiresSeparateLayout);
        
        public bool RequiresDerating80Percent => DevicesOfFeeder.SelectMany(d => d.GetArticlesAll<Module>(SolutionGraph)).Any(_compatibilityChecker.RequiresDerating80Percent);
        
        public bool HasIntegratedLinkModule => DevicesOfFeeder.SelectMany(d => d.GetArticlesAll<Module>(SolutionGraph)).Any(_compatibilityChecker.IsArticleWithLinkModule);

        /// <summary>
        /// Looks at all articles of the devices, not only modules, and asks the product service
        /// about group membership.
        /// </summary>
        public bool HasLinkModuleAccessory => DevicesOfFeeder
            .SelectMany(d => d.GetArticlesAll<Article>(SolutionGraph))
            .Any(a => _productService.IsMemberOfArticleGroup(a.Mlfb, "LinkModule"));

        public bool IsAssignableTo(string infeedSystemId)
        {
            var assignmentProperty = BusinessObjectForAssignmentProperty.GetProperty(AssignmentProperty) as string;
            bool IsUnassigned() => string.IsNullOrEmpty(assignmentProperty);
            bool AssignedInfeedSystemDoesNotExist() => SolutionGraph.GetNode(assignmentProperty) == null;
            bool IsAssignedTo(string id) => assignmentProperty?.Equals(id) ?? false;

            // Assignable when unassigned, when the stored id no longer resolves to a graph node,
            // or when already assigned to this id. Short-circuiting means GetNode is only called
            // with a non-empty id.
            return IsUnassigned() || AssignedInfeedSystemDoesNotExist() || IsAssignedTo(infeedSystemId);
        }

        public void AssignTo(string infeedSystemId)
        {
            // A feeder held by another existing infeed system is left unchanged, with no error
            // raised.
            if (!IsAssignableTo(infeedSystemId))
            {
                return;
            }

            BusinessObjectForAssignmentProperty.SetProperty(AssignmentProperty, infeedSystemId, true);
        }

        public void ClearAssignment()
        {
            BusinessObjectForAssignmentProperty.SetProperty(AssignmentProperty, null, true);
        }

        public bool IsUsableWithContactorBase => Size == "S0" && !RequiresSeparateLayout;

        public void AddLinkModuleAccessory(Article accessory)
        {
            var motorStarterProtector = MotorStarterProtector();
            // Does nothing when no module is recognised as a starter or load feeder.
            motorStarterProtector?.Add(accessory, SolutionGraph);
        }

        private string CalculateSize()
        {
            var modules = DevicesOfFeeder.SelectMany(d => d.GetArticlesAll<Module>(SolutionGraph)).ToList();

            // Modules without size data pass every HasSize test. With no modules both All calls
            // are true, so an empty feeder falls through to S0.
            if (modules.All(HasSizeS00) && !modules.All(IsCompatibleWithS0Only))
            {
                return "S00";
            }

            // Example: a single non-S0-only module listing only S2 gives InvalidSize. The same
            // module matching the S0-only pattern skips this and yields S0.
            if (!modules.All(HasSizeS0) && !modules.All(IsCompatibleWithS0Only))
            {
                return InvalidSize;
            }

            return "S0";
        }

        private string FindConnectionType()
        {
            var motorStarterProtector = MotorStarterProtector();
            // Empty string when no starter module exists.
            return motorStarterProtector is not null ? _productService.GetArticlePropertyValue(motorStarterProtector.Mlfb, "ElectricalConnectionType").AsString().ToString() :
                string.Empty;
        }

        /// <summary>
        /// First module, across all devices in order, that the product service lists as the
        /// MotorStarterProtector or LoadFeeder device type.
        /// </summary>
        private Module? MotorStarterProtector() => DevicesOfFeeder.SelectMany(d => d.GetArticlesAll<Module>(SolutionGraph))
            .FirstOrDefault(a => _productService.IsMemberOfDeviceType(a.Mlfb, "MotorStarterProtector") || _productService.IsMemberOfDeviceType(a.Mlfb, "LoadFeeder"));

        private bool HasCompatibleArticle() => DevicesOfFeeder.SelectMany(d => d.GetArticlesAll<Module>(SolutionGraph)).Any(_compatibilityChecker.IsCompatibleArticle);

        private bool HasCompatibleSize() => _compatibilityChecker.IsCompatibleSize(Size);

        private bool HasSizeS0(Module module) => HasSize(module, "S0");

        private bool HasSizeS00(Module module) => HasSize(module, "S00");

        private bool IsCompatibleWithS0Only(Module module) => _compatibilityChecker.IsCompatibleWithS0OnlyArticle(module);
        
        private bool HasSize(IArticle module, string propertyValue)
        {
            // Collects the values of every DalrilinSize key except the contactor-combinable one,
            // de-duplicated.
            var sizesOfModule = Keys.DalrilinSize.GetAll()
                .Except("SizeOfContactorCombinableCompanySpecific".Yield())
                .SelectMany(sizeProperty => GetSizes(module, sizeProperty))
                .Distinct()
                .ToList();

            // A module with no size values counts as matching any size. Otherwise the requested
            // size must be one of its listed values.
            return sizesOfModule.Any() is false || sizesOfModule.Contains(propertyValue);
        }

        private IEnumerable<string> GetSizes(IArticle module, string sizeProperty)
        {
            var sizes = _productService.GetArticlePropertyValue(module.Mlfb, sizeProperty);
            // A value such as "S0, S00" or "S0;S00" splits into trimmed entries, and empty pieces
            // are dropped.
            return sizes.IsNull ? Enumerable.Empty<string>()
                    : sizes.AsString().Split( new [] { ',', ';', '.' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim());
        }
    }
}
