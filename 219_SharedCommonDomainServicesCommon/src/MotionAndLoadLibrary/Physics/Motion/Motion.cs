using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials;
using System.Linq;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion;

/// <summary>
/// Helper for the <see cref="SteadyFunction"/> 
/// and <see cref="SteadyFunction.Derivative"/>
/// based movement description.
/// </summary>
public static class Motion
{
    public static readonly Physical[] LinearPhysicals   = { Physical.DistanceLinear, Physical.SpeedLinear, Physical.AccelerationLinear, Physical.JerkLinear };
    public static readonly Physical[] RotativePhysicals = { Physical.DistanceRotative, Physical.SpeedRotative, Physical.AccelerationRotative, Physical.JerkRotative };

    /// <summary>
    /// Generates an array of <see cref="SteadyFunction"/>s derived from the generating function.
    /// </summary>
    /// <param name="generatingFunction">The function defining the movement at a certain 
    /// <see cref="MotionParameter"/>.</param>
    /// <param name="generatingParameter">The <see cref="MotionParameter"/> that is described 
    /// by the generating function.</param>
    /// <returns>An array of <see cref="SteadyFunction"/>s derived from the generating function.</returns>
    public static SteadyFunction[] GenerateFunctions(SteadyFunction generatingFunction, MotionParameter generatingParameter)
    {
        // Slots follow the MotionParameter order distance, speed, acceleration, jerk, with index =
        // enum value − 1. Parameters above the generating one are derived, and those below are
        // integrated from 0, each keeping the generating range.
        var functions = new SteadyFunction[4];
        int index = IndexOf(generatingParameter);
        functions[index] = generatingFunction;
        
        SteadyFunction Function = generatingFunction;
        for (int i = index + 1; i < 4; i++)
        {
            Function = Function.Derivative.DefineRangeX(Function.DefinedRangeX);
            functions[i] = Function;
        }
        Function = generatingFunction;
        for (int i = index - 1; i >= 0; i--)
        {
            Function = Function.Integrate(0).DefineRangeX(Function.DefinedRangeX);
            functions[i] = Function;
        }
        return functions;
    }

    /// <summary>
    /// Assumes MotionParameter values 1 to 4 map to slots 0 to 3.
    /// </summary>
    internal static int IndexOf(MotionParameter parameter)
    {
        return ((int)parameter) - 1;
    }

    internal static MotionParameter ParameterAt(int index)
    {
        return (MotionParameter)(index + 1);
    }
}
