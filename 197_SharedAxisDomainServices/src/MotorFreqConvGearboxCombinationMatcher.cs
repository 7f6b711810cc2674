/*
 * Filters two lists of series-id combinations against each other by motor series id. A
 * motor–converter combination is kept when some motor–gearbox combination shares its motor series,
 * and the same test runs the other way. Example: converter rows for motors 1 and 2 and one gearbox
 * row for motor 2 leave only the motor 2 converter row and that gearbox row.
 */
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices;

public sealed class MotorFreqConvGearboxCombinationMatcher
{
    private readonly IList<MotorFreqConvSeriesIdCombination> _cmbMotorFreqConv;
    private readonly IList<MotorGearboxSeriesIdCombination> _cmbMotorGearbox;

    public MotorFreqConvGearboxCombinationMatcher(
      IList<MotorFreqConvSeriesIdCombination> motorFreqConv,
      IList<MotorGearboxSeriesIdCombination> motorGearbox)
    {
        // The lists are stored by reference, so later changes to them show up in the next call's
        // result.
        this._cmbMotorFreqConv = motorFreqConv != null ? motorFreqConv : throw new ArgumentNullException(nameof(motorFreqConv));
        this._cmbMotorGearbox = motorGearbox != null ? motorGearbox : throw new ArgumentNullException(nameof(motorGearbox));
    }

    public IList<MotorFreqConvSeriesIdCombination> GetMatchedMotorFreqConvCombinations() => (IList<MotorFreqConvSeriesIdCombination>)this._cmbMotorFreqConv.Where<MotorFreqConvSeriesIdCombination>((Func<MotorFreqConvSeriesIdCombination, bool>)(cb => this._cmbMotorGearbox.Any<MotorGearboxSeriesIdCombination>((Func<MotorGearboxSeriesIdCombination, bool>)(other => other.MotorSeriesId == cb.MotorSeriesId)))).ToList<MotorFreqConvSeriesIdCombination>();

    public IList<MotorGearboxSeriesIdCombination> GetMatchedMotorGearboxCombinations() => (IList<MotorGearboxSeriesIdCombination>)this._cmbMotorGearbox.Where<MotorGearboxSeriesIdCombination>((Func<MotorGearboxSeriesIdCombination, bool>)(cb => this._cmbMotorFreqConv.Any<MotorFreqConvSeriesIdCombination>((Func<MotorFreqConvSeriesIdCombination, bool>)(other => other.MotorSeriesId == cb.MotorSeriesId)))).ToList<MotorGearboxSeriesIdCombination>();
}
