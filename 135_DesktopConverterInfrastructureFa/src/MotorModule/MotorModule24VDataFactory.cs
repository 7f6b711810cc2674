/*
 * Gathers 24 V consumer data for a motor module. The sensor modules external that the cable
 * factory lists for the axis are filtered through the connection factory, and those whose
 * connection target is Other become named consumers. Motor data is delegated for the single axis.
 */
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainServices.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System.Collections.Generic;

namespace Desktop.Converter.Infrastructure.Factories.MotorModule;

public sealed class MotorModule24VDataFactory : IMotorModule24VDataFactory
{
    public MotorModule24VDataFactory(
        IReadOnlyProject project,
        ICable24VForMomoDataFactory cable24VForMomoDataFactory,
        IDriveCliqForMomoDataFactory dqForMomoDataFactory,
        IMotorDataForMomo24VFactory motorDataFor24VFactory)
    {
        _project = project;
        _cable24VForMomoDataFactory = cable24VForMomoDataFactory;
        _dqForMomoDataFactory = dqForMomoDataFactory;
        _motorDataFor24VFactory = motorDataFor24VFactory;
    }

    private readonly IReadOnlyProject _project;
    private readonly ICable24VForMomoDataFactory _cable24VForMomoDataFactory;
    private readonly IDriveCliqForMomoDataFactory _dqForMomoDataFactory;
    private readonly IMotorDataForMomo24VFactory _motorDataFor24VFactory;
    
    public IEnumerable<Converter24VConsumer> CreateSmeConsumerData(string axisId, string momoId)
    {
        // The list is materialised once because it feeds both the id array and the name lookup
        // below. The method is an iterator, so none of this runs until the result is enumerated.
        var smes = _cable24VForMomoDataFactory.GetSensorModuleExternalsForMomo(axisId).ToArray();

        var connectedSmes = _dqForMomoDataFactory.GetConnectedSensorModuleExternalsForMomo(momoId, axisId, smes.Select(x => x.Id).ToArray()).ToArray();

        foreach (var connectedSme in connectedSmes)
        {
            if (connectedSme.TargetType == EndpointTypeForMomo24V.Other)
            {
                // Each connected SmeId must be among the ids passed in; otherwise First throws
                // InvalidOperationException.
                var sme = smes.First(x => x.Id == connectedSme.SmeId);
                yield return ToMomo24VConsumer(sme);
            }
        }
    }

    public IMotorDataForMomo24V GetMotorData(string axisId)
    {
        return _motorDataFor24VFactory.GetMotorDataForMomo24V([axisId]);
    }

    private Converter24VConsumer ToMomo24VConsumer(Cable24VSmxForMomo sme)
    {
        var axisName = _project.GetAxis(sme.AxisId)?.Name;
        // For axis name X1 and module name S1 the name is "X1 / S1". A missing axis gives a null
        // name, which concatenates as empty and yields " / S1".
        var smeName = axisName + " / " + sme.Name;
        
        return new Converter24VConsumer { Id = sme.Id, OrderNumber = sme.OrderNumber, Name = smeName };
    }
}
