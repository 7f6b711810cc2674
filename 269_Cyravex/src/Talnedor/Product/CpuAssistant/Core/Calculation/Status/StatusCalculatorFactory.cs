/*
 * Picks the status calculator that matches the motion and failsafe features enabled on a device.
 * Motion alone gets a MotionStatusCalculator, failsafe alone a FailsafeStatusCalculator, and both
 * together a MotionAndFailsafeStatusCalculator that wraps one of each. A device with neither gets
 * an IrrelevantStatusCalculator. Every calculator built here shares the same load calculator.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Status;

class StatusCalculatorFactory
{
  private readonly IProductService _productService;
  private readonly MotionControlService _helper;

  public StatusCalculatorFactory(IProductService productService, MotionControlService helper)
  {
    _productService = productService;
    _helper = helper;
  }

  public IStatusCalculator Create(ICpuLoadCalculator cpuLoadCalculator, Device device)
  {
    var motionEnabled = _helper.IsMotionEnabled(device);
    var failsafeEnabled = _helper.IsFailsafeEnabled(device);
    if (motionEnabled)
    {
      // The motion calculator is built before the failsafe check, so the combined case reuses this
      // instance.
      var motionCalculator = new MotionStatusCalculator(device, cpuLoadCalculator, _productService, _helper);
      if (!failsafeEnabled)
        return motionCalculator;
      var failsafeCalculator = new FailsafeStatusCalculator(device, cpuLoadCalculator, _productService);
      return new MotionAndFailsafeStatusCalculator(cpuLoadCalculator, motionCalculator, failsafeCalculator);
    }
    if (failsafeEnabled)
      return new FailsafeStatusCalculator(device, cpuLoadCalculator, _productService);
    return new IrrelevantStatusCalculator();
  }
}
