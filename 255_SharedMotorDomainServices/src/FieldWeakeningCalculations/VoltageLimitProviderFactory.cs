/*
 * Chooses how the voltage limit entry speed is obtained for synchronous motors. The adjusted
 * voltage limit curve without speed limit is used when present; otherwise the entry speed is
 * computed from motor parameters and the DC link voltage.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.DomainServices.FieldWeakeningCalculations;

public class VoltageLimitProviderFactory
{
	private readonly MotorProductData _productData;
	private readonly MotorDataAdjusted _adjustedData;
	private readonly double _dcLinkVoltage;

	public VoltageLimitProviderFactory(MotorProductData productData, MotorDataAdjusted adjustedData, double dcLinkVoltage)
	{
		_productData = productData;
		_adjustedData = adjustedData;
		_dcLinkVoltage = dcLinkVoltage;
	}

	public IVoltageLimitProvider? CreateVoltageLimitProvider()
	{
		// Any other motor technology gets no provider. So does a synchronous motor that lacks the
		// curve and also lacks the longitudinal inductance or the voltage constant.
		if (_productData.BasicData.MotorTechnology == MotorTechnology.Synchron)
		{
			if (_adjustedData.MotorCurvesAdjusted.VoltageLimitCurveWithoutSpeedLimitAccessor != null)
			{
				var curve = _adjustedData.MotorCurvesAdjusted.VoltageLimitCurveWithoutSpeedLimitAccessor;
				return new VoltageLimitProviderSyncWithCurve(curve);
			}
			else if(_productData.BasicData.RotatingFieldInductanceLongitudinal != null && _productData.BasicData.VoltageConstant != null)
			{
				double dcLinkVoltage = _dcLinkVoltage;
				double inductanceLongitudinal = _productData.BasicData.RotatingFieldInductanceLongitudinal!.Value.Value;
				// A missing series reactor counts as zero added inductance.
				double inductanceReactor = _productData.BasicData.InductanceOfSeriesReactor?.Value ?? 0;
				double voltageConstant = _productData.BasicData!.VoltageConstant.Value.Value;
				// The pole count is passed unchanged; the parameter-based provider halves it to
				// pole pairs.
				var poles = _productData.BasicData.NumberOfPoles;

				return new VoltageLimitProviderSyncWithoutCurve(dcLinkVoltage, inductanceLongitudinal, inductanceReactor, voltageConstant, poles);
			}
		}

		return null;
	}
}
