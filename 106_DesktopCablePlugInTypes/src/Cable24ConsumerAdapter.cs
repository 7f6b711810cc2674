/*
 * Builds the list of 24 V consumers on one axis's cable: sensor modules on the signal, DMS1 and
 * DMS2 connections, and a terminal module on the temperature connection. GetSensorModules and
 * GetTerminalModules look up the axis by id, take its cable and pass it to one factory method per
 * connection, keeping only non-null results. Each factory returns null unless that connection's
 * selection is stored and its type draws 24 V. The SMX factories also skip a connection placed in
 * the second SMX slot. Every entry carries the cable's consumer id for that connection, a
 * description, the order number of the first sensor-module article, and the connection kind and
 * type.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.UI.Resources;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Cable.PlugIn.Types;

public sealed class Cable24ConsumerAdapter : ICable24ConsumerAdapter
{
    private readonly IReadOnlyProject _project;
    /// <summary>
    /// Not set by the constructor; until SetTstDependencies runs, CreateSmx4SignalConn leaves the
    /// translated motor-encoder prefix of its description empty.
    /// </summary>
    private ISizerGlobalization _sizerGlobalization;

    /// <summary>
    /// The only place the globalization service is assigned, so callers that want the translated
    /// signal description must call this after construction.
    /// </summary>
    public void SetTstDependencies(ISizerGlobalization sizerGlobalization)
    {
        _sizerGlobalization = sizerGlobalization;
    }
    
    public Cable24ConsumerAdapter(IReadOnlyProject project)
    {
        _project = project;
    }

    /// <summary>
    /// Returns at most three entries, always in the order signal, DMS1, DMS2; an unknown axis id
    /// gives an empty list rather than null.
    /// </summary>
    public IReadOnlyList<Cable24VConsumerInfo> GetSensorModules(string axisId)
    {
        var result = new List<Cable24VConsumerInfo>();
        var axis = _project.GetAxis(axisId);
        
        if (axis is null)
        {
            return result;
        }
        
        // The cable may be null here; each factory then returns null, so the list stays empty.
        var cableInfo = axis.GetCable();

        var smx3Info = CreateSmx4SignalConn(cableInfo);
        if (smx3Info != null)
        {
            result.Add(smx3Info);
        }

        var dms1Info = CreateSmx4Dms1(cableInfo);
        if (dms1Info != null)
        {
            result.Add(dms1Info);
        }

        var dms2Info = CreateSmx4Dms2(cableInfo);
        if (dms2Info != null)
        {
            result.Add(dms2Info);
        }

        return result;
    }

    /// <summary>
    /// Returns at most one entry, from the temperature connection; an unknown axis id gives an
    /// empty list.
    /// </summary>
    public IReadOnlyList<Cable24VConsumerInfo> GetTerminalModules(string axisId)
    {
        var result = new List<Cable24VConsumerInfo>();
        var axis = _project.GetAxis(axisId);

        if (axis is null)
        {
            return result;
        }

        var cableInfo = axis.GetCable();

        var tmInfo = CreateTm4TemperatureConn(cableInfo);
        if (tmInfo != null)
        {
            result.Add(tmInfo);
        }

        return result;
    }

    internal Cable24VConsumerInfo CreateSmx4SignalConn(IReadOnlyCable cable)
    {
        if (cable is null)
        {
            return null;
        }

        if (!cable.IsSignalConnectionSelectionStored())
        {
            return null;
        }

        var connectionType = cable.GetSignalConnectionType();
        if (!connectionType.IsSmxWith24vConsumption())
        {
            return null;
        }

        // A signal connection in the second SMX slot is not reported as a consumer by this method.
        if (cable.GetSignalUseSecondSmxSlot())
        {
            return null;
        }

        // Only the first article marked SensorModule gives the order number; with none, the order number
        // passed on is null.
        var orderNumberInfo = cable.GetSignalConnectionArticles().FirstOrDefault(x => x.ArticleAtConnectionType == ArticleAtConnectionType.SensorModule);
        string consumerId = cable.Get24VConsumerId(CableConnectionType.Signal);
        // When _sizerGlobalization is null, the null-conditional yields null, which interpolates
        // as empty, so the text becomes " - " followed by the SMX name.
        string description = $"{_sizerGlobalization?.GetTranslatedText(UITexts.ID_MotorEncoder, returnIdIfNotFound: true)} - {connectionType.GetSmxName()}";
        return new Cable24VConsumerInfo(consumerId, description, orderNumberInfo?.OrderNumber, CableConnectionType.Signal, connectionType);
    }

    internal static Cable24VConsumerInfo CreateSmx4Dms1(IReadOnlyCable cable)
    {
        if (cable is null)
        {
            return null;
        }

        if (!cable.IsDms1ConnectionSelectionStored())
        {
            return null;
        }

        var connectionType = cable.GetDms1ConnectionType();
        if (!connectionType.IsSmxWith24vConsumption())
        {
            return null;
        }

        if (cable.GetDms1UseSecondSmxSlot())
        {
            return null;
        }

        // Same rule as the signal connection: the first SensorModule article supplies the order
        // number, and none gives null.
        var orderNumberInfo = cable.GetDms1ConnectionArticles().FirstOrDefault(x => x.ArticleAtConnectionType == ArticleAtConnectionType.SensorModule);
        string consumerId = cable.Get24VConsumerId(CableConnectionType.DirectMeasurementSystem1);
        // The prefix is a fixed, untranslated "DMS1 - ", unlike the signal description.
        string description = $"DMS1 - {connectionType.GetSmxName()}";
        return new Cable24VConsumerInfo(consumerId, description, orderNumberInfo?.OrderNumber, CableConnectionType.DirectMeasurementSystem1, connectionType);
    }

    internal static Cable24VConsumerInfo CreateSmx4Dms2(IReadOnlyCable cable)
    {
        if (cable is null)
        {
            return null;
        }

        if (!cable.IsDms2ConnectionSelectionStored())
        {
            return null;
        }

        var connectionType = cable.GetDms2ConnectionType();
        if (!connectionType.IsSmxWith24vConsumption())
        {
            return null;
        }

        if (cable.GetDms2UseSecondSmxSlot())
        {
            return null;
        }

        var orderNumberInfo = cable.GetDms2ConnectionArticles().FirstOrDefault(x => x.ArticleAtConnectionType == ArticleAtConnectionType.SensorModule);
        string consumerId = cable.Get24VConsumerId(CableConnectionType.DirectMeasurementSystem2);
        string description = $"DMS2 - {connectionType.GetSmxName()}";
        return new Cable24VConsumerInfo(consumerId, description, orderNumberInfo?.OrderNumber, CableConnectionType.DirectMeasurementSystem2, connectionType);
    }

    /// <summary>
    /// Unlike the SMX factories, this has no second-slot check, and it tests
    /// HasTmWith24vConsumption instead of IsSmxWith24vConsumption.
    /// </summary>
    internal static Cable24VConsumerInfo CreateTm4TemperatureConn(IReadOnlyCable cable)
    {
        if (cable is null)
        {
            return null;
        }

        if (!cable.IsTemperatureConnectionSelectionStored())
        {
            return null;
        }

        var connectionType = cable.GetTemperatureConnectionType();
        if (!connectionType.HasTmWith24vConsumption())
        {
            return null;
        }

        var orderNumberInfo = cable.GetTemperatureConnectionArticles().FirstOrDefault(x => x.ArticleAtConnectionType == ArticleAtConnectionType.SensorModule);
        string consumerId = cable.Get24VConsumerId(CableConnectionType.Temperature);
        string description = connectionType.GetSmxName();
        // This is the only factory that turns a missing order number into an empty string instead
        // of passing null.
        return new Cable24VConsumerInfo(consumerId, description, orderNumberInfo?.OrderNumber ?? string.Empty, CableConnectionType.Temperature, connectionType);
    }
}
