using System.Collections.Generic;

namespace Shared.Motor.DomainModel.Curves;

/// <summary>
/// The motor curves data provider interface.
/// 
/// Can be used in the query responses to streamline the typing of motor curve data sources.
/// </summary>
/// <typeparam name="TMotorCurveDataInput">The generic parameter is typically a json parameter set container</typeparam>
public interface IMotorCurveData<in TMotorCurveDataInput>
{
    /// <summary>
    /// The in modifier makes the interface contravariant, so a source accepting a base input type
    /// can stand in where a derived input type is expected.
    /// </summary>
    CurveData GetMainCurveData(TMotorCurveDataInput input);
    CurveData GetSecondaryCurveData(TMotorCurveDataInput input);
    bool HasSecondaryCurveData(TMotorCurveDataInput input);
    List<CurveData> GetAllMaxCurvesData(TMotorCurveDataInput input);
}
