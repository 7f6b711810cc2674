/*
 * Factory contract for 24 V motor module data. It lists SME consumer entries for an axis and motor
 * module pair, and returns motor data for a single axis.
 */
using System.Collections.Generic;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainServices.Interfaces.MotorModule;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IMotorModule24VDataFactory
{
    IEnumerable<Converter24VConsumer> CreateSmeConsumerData(string axisId, string momoId);

    IMotorDataForMomo24V GetMotorData(string axisId);
}
