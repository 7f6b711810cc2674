/*
 * Creates CPU load calculators and failsafe analyzers. The status, runtime and credit helpers are
 * built once in the constructor and shared by every CpuLoadCalculator it creates, while each
 * calculator gets its own load scheduler and failsafe analyzer. Calculators for a non-blank MLFB
 * are cached per device and requested MLFB, and Siplus articles are calculated with the MLFB they
 * are based on. A feature flag selects which failsafe analyzer implementation is used.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Logging;
using Cyravex.SelectionTool.Business.Calculation.Failsafe;
using Cyravex.SelectionTool.Business.Calculation.Failsafe.Features;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Runtime;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Schedule;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Status;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation
{
    /// <summary>
    ///     The <see cref="CpuLoadCalculatorFactory" /> provides all <see cref="ICpuLoadCalculator" /> created by this plugin.
    /// </summary>
    public class CpuLoadCalculatorFactory : ICpuLoadCalculatorFactory
    {
        private readonly IProductService _productService;
        private readonly IFeatureService _featureService;

        /// <summary>
        /// Step size, result unit and precision are passed unchanged to every LoadScheduler this
        /// factory creates.
        /// </summary>
        private static readonly ValueWithUnit LoadSchedulingStepSize = (10).As(Unit.MicroSecond);

        private static readonly Unit LoadSchedulingResultUnit = Unit.MilliSecond;
        private readonly StatusCalculatorFactory _statusCalculatorFactory;
        private readonly CpuRuntimeCalculatorFactory _runtimeCalculatorFactory;
        private const int LoadSchedulingResultPrecision = 3;
        private readonly MotionControlCreditCalculator _motionControlCreditCalculator;
        /// <summary>
        /// Keyed by the requested MLFB rather than the mapped one, so a repeated request for the
        /// same Siplus article finds its entry.
        /// </summary>
        private readonly Dictionary<(Device device, string CpuMlfb), ICpuLoadCalculator> _cpuMlfbToCalculatorCache = new Dictionary<(Device device, string CpuMlfb), ICpuLoadCalculator>();

        /// <summary>
        ///     Creates a instance of <see cref="CpuLoadCalculatorFactory" />.
        /// </summary>
        /// <param name="accessorProvider"></param>
        /// <param name="productService"></param>
        /// <param name="featureService"></param>
        public CpuLoadCalculatorFactory(IMotionControlAccessorProvider accessorProvider, IProductService productService, IFeatureService featureService)
        {
            _productService = productService;
            _featureService = featureService;
            var motionControlService = new MotionControlService(accessorProvider);
            _statusCalculatorFactory = new StatusCalculatorFactory(_productService, motionControlService);
            _runtimeCalculatorFactory = new CpuRuntimeCalculatorFactory(accessorProvider, _productService, motionControlService);
            _motionControlCreditCalculator = new MotionControlCreditCalculator(accessorProvider, _productService);
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculatorFactory.CreateLoadCalculator" />
        /// </summary>
        public ICpuLoadCalculator CreateLoadCalculator(Device forDevice, ISolutionGraph solutionGraph)
        {
            // Device-level calculator; it receives this factory so it can request further
            // calculators itself.
            return new DeviceLoadCalculator(forDevice, this, _productService, solutionGraph);
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculatorFactory.CreateLoadCalculator" />
        /// </summary>
        public ICpuLoadCalculator CreateLoadCalculator(string forCpuMlfb, Device device, ISolutionGraph solutionGraph)
        {
            var cacheKey = (device, forCpuMlfb);
            // A blank MLFB skips both the cache lookup and the Siplus mapping, and the resulting
            // calculator is not cached.
            if (string.IsNullOrWhiteSpace(forCpuMlfb))
            {
                return CreateLoadCalculatorForMlfb(forCpuMlfb, device, solutionGraph, cacheKey);
            }

            if (_cpuMlfbToCalculatorCache.TryGetValue(cacheKey, out ICpuLoadCalculator cachedCalculator))
            {
                return cachedCalculator;
            }

            // Only reached on a cache miss; the calculator is built for the mapped MLFB but stored
            // under the requested one.
            return CreateLoadCalculatorForMlfb(RelevantMlfb(forCpuMlfb), device, solutionGraph, cacheKey);
        }

        private string RelevantMlfb(string forCpuMlfb)
        {
            // Only members of the "Siplus" article group are mapped; every other MLFB is used as
            // given.
            if (!_productService.IsMemberOfArticleGroup(forCpuMlfb, "Siplus"))
            {
                return forCpuMlfb;
            }

            var basedOnProduct = _productService.GetArticlePropertyValue(forCpuMlfb, "BasedOnMlfb");

            // Falls back to the requested MLFB when BasedOnMlfb is missing, null or not a valid
            // MLFB.
            return basedOnProduct != null && !basedOnProduct.IsNull && Mlfbs.IsValidMlfb(basedOnProduct.AsString())
                ? basedOnProduct.AsString()
                : forCpuMlfb;
        }

        private CpuLoadCalculator CreateLoadCalculatorForMlfb(string cpuMlfb, Device device, ISolutionGraph solutionGraph, (Device device, string CpuMlfb) cacheKey)
        {
            // Each calculator gets its own scheduler and failsafe analyzer, so schedule caches are
            // never shared between calculators.
            var scheduler = new LoadScheduler(LoadSchedulingStepSize, LoadSchedulingResultUnit, LoadSchedulingResultPrecision);
            var failsafeAnalyzer = CreateFailsafeAnalyzer(solutionGraph);
            var cpuLoadCalculator = new CpuLoadCalculator(cpuMlfb, device, _statusCalculatorFactory, _runtimeCalculatorFactory, _motionControlCreditCalculator, scheduler, failsafeAnalyzer);

            // Mirrors the blank check in CreateLoadCalculator, so only non-blank MLFBs reach the
            // cache.
            if (!string.IsNullOrWhiteSpace(cpuMlfb))
            {
                _cpuMlfbToCalculatorCache.Add(cacheKey, cpuLoadCalculator);
            }

            return cpuLoadCalculator;
        }

        /// <summary>
        ///     <see cref="ICpuLoadCalculatorFactory.CreateFailsafeAnalyzer" />
        /// </summary>
        public IFailsafeDeviceAnalyzer CreateFailsafeAnalyzer(ISolutionGraph solutionGraph)
        {
            // With no feature service, the null-conditional result never equals the enabled mode,
            // so the older analyzer is chosen.
            if (_featureService?.GetMode(NewFailsafeCalculationsFeature.Instance) == NewFailsafeCalculationsFeature.EnabledMode)
            {
                return new Runtime.Failsafe.FailsafeDeviceAnalyzer(solutionGraph, _productService, this);
            }

            return new Runtime.Failsafe.Feature.FailsafeDeviceAnalyzerOld(solutionGraph, _productService);
        }
    }
}
