/*
 * Flags gantry axes whose axis type is an external PLC auxiliary axis or a drive-controlled axis,
 * and stores their item IDs and an error flag on the previous result. Input that fails IsValid, a
 * null previous result or a non-Sinumerik CPU leaves the result unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Extensions;

namespace Shared.CE.DomainServices.CoupledDrivesValidation;

public class ValidateGantryAxisType : PipeBase<CoupledDrivesValidationPipeInput, CoupledDrivesValidationData>
{
    protected override CoupledDrivesValidationData HandleRequest(CoupledDrivesValidationPipeInput input, CoupledDrivesValidationData prevResult)
    {
        if (!input.IsValid() || prevResult == null || !input.CpuType.IsSinumerik())
        {
            return prevResult;
        }

        var list = new List<string>();
        // Non-gantry axes, axes without a type and supported types all map to null and are
        // dropped, so an empty list clears the error flag below.
        list.AddRange(input.AssignedAxes.Select(CheckUnsupportedAxisType).Where(id => id is not null).ToList());

        prevResult.Flags.GantryUnsupportedAxisTypeError = list.Any();
        prevResult.Values.AxisTypeErrorGantryAxisIds = list;

        return prevResult;
    }

    private string CheckUnsupportedAxisType(ExtendedAxisPropertyContainer axis)
    {
        if (!axis.IsGantry || !axis.AxisType.HasValue)
        {
            return null;
        }

        return axis.AxisType.Value == AxisType.ExternalPlcAuxiliaryAxis ||
               axis.AxisType.Value == AxisType.DriveControlledAxis
            ? axis.ItemId
            : null;
    }
}
