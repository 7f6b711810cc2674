/*
 * Builds one encoder provider per axis for the control unit, pairing the selected motor info with
 * the number of encoders set on the axis cable.
 */
using Shared.Cable.DomainServices;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.CE.DomainServices.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainServices.Interfaces;

namespace Desktop.Cable.Infrastructure.Factories;

public class EncoderDataForControlUnitFactory : IEncoderDataForControlUnitFactory
{
    private readonly IReadOnlyProject _project;
    private ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; }

    public EncoderDataForControlUnitFactory(ISelectedMotorInfoFactory selectedMotorInfoFactory, IReadOnlyProject project)
    {
        SelectedMotorInfoFactory = selectedMotorInfoFactory ?? throw new ArgumentNullException(nameof(selectedMotorInfoFactory));
        _project = project;
    }

    /// <summary>
    /// The result has one entry per input id, in the same order. An id for which the project
    /// returns no axis still adds an entry, with an encoder count of 0.
    /// </summary>
    public IReadOnlyList<IEncoderProviderForCu> GetEncoderProviders(IReadOnlyList<string> axesIds)
    {
        if (axesIds == null)
        {
            throw new ArgumentNullException(nameof(axesIds));
        }

        List<IEncoderProviderForCu> encoderDataProviders = new List<IEncoderProviderForCu>();

        foreach (var axisId in axesIds)
        {
            IReadOnlyAxis axis = _project.GetAxis(axisId);
            
            encoderDataProviders.Add(CreateEncoderProviderForAxis(axis));
        }

        return encoderDataProviders;
    }

    /// <summary>
    /// Motor info is requested even for a null axis, using a null id. The count runs from 0 to 2,
    /// and a null axis or a null cable gives 0.
    /// </summary>
    internal EncoderProviderForCu CreateEncoderProviderForAxis(IReadOnlyAxis axis)
    {
        var selectedMotorInfo =
            SelectedMotorInfoFactory.GetSelectedMotorInfo((axis)?.Id);

        if (axis == null) return new EncoderProviderForCu(selectedMotorInfo, 0);

        var cable = axis.GetCable();

        if (cable == null) return new EncoderProviderForCu(selectedMotorInfo, 0);

        int encoderCount = 0;

        // Each DMS adds one only when both conditions hold. A stored selection whose type is
        // UNKNOWN does not count.
        if (cable.IsDms1ConnectionSelectionStored()
            && cable.GetDms1ConnectionType() != Shared.Cable.DomainModel.SignalConnectionType.UNKNOWN)
        {
            encoderCount++;
        }

        if (cable.IsDms2ConnectionSelectionStored()
            && cable.GetDms2ConnectionType() != Shared.Cable.DomainModel.SignalConnectionType.UNKNOWN)
        {
            encoderCount++;
        }

        return new EncoderProviderForCu(selectedMotorInfo, encoderCount);
    }
}
