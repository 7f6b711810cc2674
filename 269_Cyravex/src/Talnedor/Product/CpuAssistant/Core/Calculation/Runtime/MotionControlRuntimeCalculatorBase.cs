/*
 * Estimates motion control runtime in milliseconds for a CPU article and a device.
 * RuntimeMilliseconds adds up one runtime per technology type. Each runtime is a piecewise-linear
 * load over that technology's count, with its constants read as article properties of the CPU.
 * Subclasses choose which property keys are read and may add extra runtime on top of the sum. A
 * technology's count combines the device's own key value with the axes that each accessor provider
 * reports as connected.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Runtime;

internal abstract class MotionControlRuntimeCalculatorBase : ICpuRuntimeCalculator
{
    private readonly Device _device;

    private readonly IMotionControlAccessorProvider _accessorProvider;

    protected readonly string CpuMlfb;

    protected readonly IProductService ProductService;

    /// <summary>
    /// Gives a null millisecond value rather than zero when the CPU article is null or empty, or
    /// when the device has no motion enabled; otherwise the per-type sum plus the subclass's extra
    /// runtime.
    /// </summary>
    public ValueWithUnit RuntimeMilliseconds()
    {
        if (string.IsNullOrEmpty(CpuMlfb) || !new MotionControlDeviceAnalyzer().IsMotionEnabled(_device))
        {
            return ValueWithUnit.CreateNull(Unit.MilliSecond);
        }
        // Runtimes are keyed by technology type so that AdditionalRuntime can look up single
        // shares; ToDictionary throws if the list ever holds the same type twice.
        var runtimesPerTechType = MotionControlTechnologyTypes.TechnologiesForRuntimeCalculation.Select((string tt) => (Tech: tt, Runtime: CalculateRuntimeFor(tt))).ToDictionary(((string Tech, ValueWithUnit Runtime) tup) => tup.Tech, ((string Tech, ValueWithUnit Runtime) tup) => tup.Runtime);
        ValueWithUnit totalBaseRuntime = runtimesPerTechType.Aggregate(ValueWithUnit.Create(0.0, Unit.MilliSecond), (ValueWithUnit current, KeyValuePair<string, ValueWithUnit> tup) => current + tup.Value);
        // The base total is passed along with the per-type map so that overrides can weigh each
        // type against the whole.
        return totalBaseRuntime + AdditionalRuntime(runtimesPerTechType, totalBaseRuntime);
    }

    /// <summary>
    /// The base version adds nothing, which keeps the result equal to the plain per-type sum.
    /// </summary>
    protected virtual ValueWithUnit AdditionalRuntime(IDictionary<string, ValueWithUnit> runtimesPerTechType, ValueWithUnit totalBaseRuntime)
    {
        return ValueWithUnit.Create(0.0, Unit.MilliSecond);
    }

    private ValueWithUnit CalculateRuntimeFor(string technologyType)
    {
        if (!(technologyType == "CamTrackNumber"))
        {
            return CalculateTechnology(technologyType);
        }
        // The cam track entry also carries the cam output cam load, which is that count times the
        // subclass's cam load factor.
        return CalculateTechnology(technologyType) + CalculateCamOc();
    }

    private ValueWithUnit CalculateCamOc()
    {
        ValueWithUnit valueWithUnit = TechnologyCount("CamOcNumber");
        if (valueWithUnit == 0.As(Unit.Number))
        {
            return 0.As(Unit.MilliSecond);
        }
        return GetCamLoadFactor() * valueWithUnit;
    }

    private ValueWithUnit CalculateTechnology(string technologyType)
    {
        ValueWithUnit valueWithUnit = TechnologyCount(technologyType);
        if (valueWithUnit == 0.As(Unit.Number))
        {
            return 0.As(Unit.MilliSecond);
        }
        ValueWithUnit articlePropertyValue = ProductService.GetArticlePropertyValue(CpuMlfb, GetLoadPropertyKey(technologyType));
        ValueWithUnit articlePropertyValue2 = ProductService.GetArticlePropertyValue(CpuMlfb, GetLoadS12FactorPropertyKey(technologyType));
        ValueWithUnit articlePropertyValue3 = ProductService.GetArticlePropertyValue(CpuMlfb, GetLoadS23FactorPropertyKey(technologyType));
        ValueWithUnit articlePropertyValue4 = ProductService.GetArticlePropertyValue(CpuMlfb, GetLoadN2FactorPropertyKey(technologyType));
        // Up to breakpoint N2 the count uses slope S12, and beyond it S23. For example, base 0.1,
        // S12 0.02, S23 0.03, N2 10 and count 15 give 0.1 + 10·0.02 + 5·0.03 = 0.45, while count 8
        // gives 0.1 + 8·0.02 = 0.26.
        if (!(valueWithUnit <= articlePropertyValue4))
        {
            return articlePropertyValue + articlePropertyValue4 * articlePropertyValue2 + (valueWithUnit - articlePropertyValue4) * articlePropertyValue3;
        }
        return articlePropertyValue + valueWithUnit * articlePropertyValue2;
    }

    /// <summary>
    /// Count is the device's integer key value plus, for each accessor provider, the axes it
    /// reports as connected for that type. For example, a value of 2 plus providers reporting 1 and
    /// 3 gives 6. A missing key gives zero without asking the providers.
    /// </summary>
    protected ValueWithUnit TechnologyCount(string technologyType)
    {
        int? keyValueAsInt = _device.GetKeyValueAsInt(technologyType);
        if (!keyValueAsInt.HasValue)
        {
            return 0.As(Unit.Number);
        }
        foreach (IMotionControlAxisAccessor provider in _accessorProvider.Providers)
        {
            int? currentCount = keyValueAsInt;
            int connectedAxesCount = provider.GetConnectedAxesCount(_device, technologyType);
            int? newCount;
            if (!currentCount.HasValue)
            {
                newCount = null;
            }
            else
            {
                newCount = currentCount.GetValueOrDefault() + connectedAxesCount;
            }
            keyValueAsInt = newCount;
        }
        // keyValueAsInt starts non-null past the check above and only gains integers in the loop,
        // so it has a value here.
        return keyValueAsInt.Value.As(Unit.Number);
    }

    /// <summary>
    /// Subclasses supply the cam load factor and, per technology type, the property keys for base
    /// load, slopes S12 and S23 and breakpoint N2.
    /// </summary>
    protected abstract ValueWithUnit GetCamLoadFactor();

    protected abstract string GetLoadS12FactorPropertyKey(string technologyType);

    protected abstract string GetLoadS23FactorPropertyKey(string technologyType);

    protected abstract string GetLoadN2FactorPropertyKey(string technologyType);

    protected abstract string GetLoadPropertyKey(string technologyType);

    protected MotionControlRuntimeCalculatorBase(string cpuMlfb, Device device, IMotionControlAccessorProvider accessorProvider, IProductService productService)
    {
        CpuMlfb = cpuMlfb;
        _device = device;
        _accessorProvider = accessorProvider;
        ProductService = productService;
    }
}
