/*
 * Supplies 24 V DC current figures to the 24-volt calculation framework for devices whose family
 * is named "Ipc". Consumption figures come from four article properties read through the product
 * service by the article's Mlfb. A figure is reported only when the voltage is 24 V and the
 * voltage type is DC, and is 0 otherwise. Answers about second lines, separate infeeds and load
 * currents are fixed, and the load-current setters do nothing. The 2L consumption and 2L load
 * queries throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.IpcConfigurator.Core.Calculation
{
  public sealed class IpcDc24VoltCalculator : IDc24VoltCalculator
  {
    private readonly IIpcService _ipcService;
    private readonly IProductService _productService;

    public IpcDc24VoltCalculator(IIpcService ipcService, IProductService productService)
    {
      _ipcService = ipcService;
      _productService = productService;
    }

    /// <summary>
    /// Prefers product properties and falls back to the IPC service only when they are incomplete;
    /// within this class only IsSuppliedBy1L uses this graph-aware path.
    /// </summary>
    private CurrentConsumptionData GetCurrentConsumptionData(ISolutionGraph solutionGraph, Article article)
    {
      var mlfb = article.Mlfb;
      var currentConsumptionData = GetCurrentConsumptionData(article);
      if (currentConsumptionData.IsComplete)
      {
        return currentConsumptionData;
      }

      // The device is found in the graph so that its DeviceTypeId can narrow the IPC service
      // lookup together with the Mlfb.
      var device = solutionGraph.GetDevice(article);
      var ccd = _ipcService.GetCurrentConsumptionData(mlfb, device.DeviceTypeId);
      // When the service returns several entries, the first is taken; when it returns none, the
      // incomplete product data is returned.
      if (ccd.Count > 0)
      {
        return ccd.First();
      }

      return currentConsumptionData;
    }

    /// <summary>
    /// Each property is fetched separately by its key string, so these keys must match the property
    /// names held for the article.
    /// </summary>
    private CurrentConsumptionData GetCurrentConsumptionData(Article article)
    {
      return new CurrentConsumptionData
      {
        Voltage = _productService.GetArticlePropertyValue(article.Mlfb, "Voltage"),
        CurrentConsumption = _productService.GetArticlePropertyValue(article.Mlfb, "CurrentConsumtion"),
        CurrentConsumptionMax = _productService.GetArticlePropertyValue(article.Mlfb, "CurrentConsumptionMax"),
        VoltageType = _productService.GetArticlePropertyValue(article.Mlfb, "VoltageType")
      };
    }

    /// <summary>
    /// Both the voltage and its type must match, so 24 V AC or 12 V DC fails, and so does data
    /// missing either value.
    /// </summary>
    private static bool IsDc24VValid(CurrentConsumptionData info)
    {
      var voltage = ValueWithUnit.Create(24, Unit.Volt);
      var voltageType = ValueWithUnit.Create("DC", Unit.String);
      return info.Voltage == voltage && info.VoltageType == voltageType;
    }

    public bool AreCurrentsDefinedByUser => false;
    public bool SupportsDetailedCalculation(Device device) => false;
    public string DeviceType => string.Empty;

    /// <summary>
    /// A device without a known family gives a null name through ?. and therefore false.
    /// </summary>
    public bool IsCalculatorFor(Device device)
    {
      var family = _productService.GetDeviceFamily(device.DeviceTypeId);
      return family?.Name == "Ipc";
    }

    public bool CanHaveInfeed2L(ISolutionGraph solutionGraph, Article article)
    {
      return false;
    }

    public IEnumerable<Article> GetArticlesWithMandatorySeparateInfeed(ISolutionGraph solutionGraph, Device device)
    {
      yield break;
    }

    public IEnumerable<Article> GetArticlesWithOptionalSeparateInfeed(ISolutionGraph solutionGraph, Device device)
    {
      yield break;
    }

    /// <summary>
    /// Interfaces with no article contribute 0 instead of failing.
    /// </summary>
    public double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
      Article article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
      if (article != null)
      {
        return GetCurrentConsumptionOwn(article);
      }

      return 0;
    }

    public double GetCurrentConsumption1L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
      return GetCurrentConsumption(solutionGraph, networkInterface);
    }

    public double GetCurrentConsumption2L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
      throw new NotImplementedException();
    }

    public double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
    {
      return GetCurrentConsumptionOwn(articleInSegment);
    }

    public double GetCurrentConsumption1L(Article article)
    {
      return GetCurrentConsumptionOwn(article);
    }

    /// <summary>
    /// Reads only product properties, so articles whose data exists only in the IPC service report
    /// 0 here even when IsSuppliedBy1L is true. Valid consumption is converted with
    /// AsUnit(Unit.Ampere) before taking the double.
    /// </summary>
    public double GetCurrentConsumptionOwn(Article article)
    {
      var currentConsumptionData = GetCurrentConsumptionData(article);
      if (!IsDc24VValid(currentConsumptionData))
      {
        return 0;
      }

      return currentConsumptionData.CurrentConsumption.AsUnit(Unit.Ampere).AsDouble();
    }

    public double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
      Article article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
      if (article != null)
      {
        return GetCurrentConsumptionOwnMax(article);
      }

      return 0;
    }
    public double GetCurrentConsumptionMax1L(Article article, ISolutionGraph solutionGraph) => GetCurrentConsumptionOwnMax(article);
    public double GetCurrentConsumptionMax2L(Article article, ISolutionGraph solutionGraph) => throw new NotImplementedException();

    /// <summary>
    /// Same path as GetCurrentConsumptionOwn but reads CurrentConsumptionMax.
    /// </summary>
    public double GetCurrentConsumptionOwnMax(Article article)
    {
      var currentConsumptionData = GetCurrentConsumptionData(article);
      if (!IsDc24VValid(currentConsumptionData))
      {
        return 0;
      }

      return currentConsumptionData.CurrentConsumptionMax.AsUnit(Unit.Ampere).AsDouble();
    }

    /// <summary>
    /// Load currents are not tracked, so both getters return 0 and the setters below discard their
    /// value.
    /// </summary>
    public double GetLoadCurrent1L(ISolutionGraph graph, Article article)
    {
      return 0;
    }
    public double GetLoadCurrent2L(ISolutionGraph graph, Article article) => throw new NotImplementedException();

    public double GetLoadCurrent(ISolutionGraph graph, Article article)
    {
      return 0;
    }

    /// <summary>
    /// Incomplete data yields false, so an article is flagged only when complete data names a
    /// supply other than 24 V DC.
    /// </summary>
    public bool HasOtherSupplyVoltage(Article article)
    {
      var currentConsumptionData = GetCurrentConsumptionData(article);
      return currentConsumptionData.IsComplete && !IsDc24VValid(currentConsumptionData);
    }

    public bool IsDataValid(Device device)
    {
      return true;
    }

    /// <summary>
    /// Unlike the consumption getters, this uses the graph-aware lookup, so IPC service data can
    /// make an article count as 24 V DC supplied.
    /// </summary>
    public bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
    {
      var currentConsumptionData = GetCurrentConsumptionData(solutionGraph, article);
      return IsDc24VValid(currentConsumptionData);
    }
    public bool IsSuppliedBy2L(ISolutionGraph solutionGraph, Article article) => false;

    public bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
    {
      return false;
    }
    public bool IsSupplyFor2L(ISolutionGraph solutionGraph, Article article) => false;

    public bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
    {
      return IsSuppliedBy1L(solutionGraph, article);
    }

    public void SetLoadCurrent1L(Article article, double value)
    {
    }
    public void SetLoadCurrent2L(Article article, double value){}

    public void SetLoadCurrent(Article article, double value)
    {
    }

    public IEnumerable<Article> GetArticlesWhichShouldHaveRedundantNetworkInterfaces(ISolutionGraph solutionGraph, Device device)
    {
      yield break;
    }
  }
}
