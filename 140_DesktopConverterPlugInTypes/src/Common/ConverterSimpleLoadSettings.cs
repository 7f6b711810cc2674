/*
 * Reads and writes one converter's load requirements: the overload flag, the required RMS and max
 * current, and the required mean and max power. Reads go to the read-only persistence given to the
 * constructor. Each setter instead runs a named SizerCommand, and its callback builds a new
 * ConverterPersistence on the graph it receives, so writes go through the command rather than
 * through the injected persistence. A null value passed to a setter deletes the stored requirement
 * instead of writing it.
 */
using Desktop.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Interfaces.Persistence;
using Shared.Converter.Infrastructure.Interfaces.ProjectNavigation;
using Shared.Converter.Infrastructure.Persistence;
using Siemens.Sizer.Significance;

namespace Desktop.Converter.PlugIn.Types.Common;

public class ConverterSimpleLoadSettings : IConverterSimpleLoadSettings, IReadOnlyConverterSimpleLoadSettings
{
    private readonly IReadOnlyConverterPersistence _converterPersistence;
    private readonly SizerConverter _sizerConverter;

    public ConverterSimpleLoadSettings(IReadOnlyConverterPersistence converterPersistence,
        SizerConverter sizerConverter)
    {
        _converterPersistence = converterPersistence;
        _sizerConverter = sizerConverter;
    }

    public bool IsOverloadValuesChecked()
    {
        // A null result from persistence is turned into false, so callers get a plain bool.
        return _converterPersistence.IsOverloadValuesChecked(_sizerConverter) ?? false;
    }

    public SZDouble? GetRequiredRMSCurrent()
    {
        // The nullable value is returned as it comes; unlike the overload flag, no default
        // replaces null.
        return _converterPersistence.GetRequiredRMSCurrent(_sizerConverter);
    }

    public SZDouble? GetRequiredMeanPower()
    {
        return _converterPersistence.GetRequiredMeanPower(_sizerConverter);
    }

    public SZDouble? GetRequiredMaxCurrent()
    {
        return _converterPersistence.GetRequiredMaxCurrent(_sizerConverter);
    }

    public SZDouble? GetRequiredMaxPower()
    {
        return _converterPersistence.GetRequiredMaxPower(_sizerConverter);
    }

    public void SetIsOverloadValuesChecked(bool isOverloadValuesChecked)
    {
        // The string names the command for SizerCommand; the lambda gets the graph that the change
        // is written to.
        SizerCommand.CreateAndExecute("Sizer_ID_Command_CommandNameSetConverterIsOverload", (graph) =>
        {
            // The persistence chain is built for each command from the graph passed in: an
            // accessor, then a property persistence on the graph, then a ConverterPersistence over
            // them.
            var persistenceAccessor = new Shared.Common.Infrastructure.Commons.Persistence.PersistenceAccessor();
            persistenceAccessor.Set(new Shared.Common.PlugIn.Persistence.TstPropertyPersistence(graph));
            var converterPersistence = new ConverterPersistence(persistenceAccessor);
            converterPersistence.SetOverloadValuesChecked(_sizerConverter, isOverloadValuesChecked);
            // Clearing the flag also deletes max current and max power. Turning overload off and
            // then on again therefore restores only the flag, not the earlier peak values.
            if (!isOverloadValuesChecked)
            {
                converterPersistence.DeleteRequiredMaxCurrent(_sizerConverter);
                converterPersistence.DeleteRequiredMaxPower(_sizerConverter);
            }
        });
    }

    public void SetRequiredRMSCurrent(SZDouble? requiredRMSCurrent)
    {
        SizerCommand.CreateAndExecute("Sizer_ID_Command_SetConverterRequiredRmsCurrent", (graph) =>
        {
            var persistenceAccessor = new Shared.Common.Infrastructure.Commons.Persistence.PersistenceAccessor();
            persistenceAccessor.Set(new Shared.Common.PlugIn.Persistence.TstPropertyPersistence(graph));
            var converterPersistence = new ConverterPersistence(persistenceAccessor);
            // A null value deletes the stored RMS current rather than writing a value, so
            // SetRequiredRMSCurrent(null) clears an earlier setting.
            if (requiredRMSCurrent.HasValue)
            {
                converterPersistence.SetRequiredRMSCurrent(_sizerConverter, requiredRMSCurrent.Value);
            }
            else
            {
                converterPersistence.DeleteRequiredRMSCurrent(_sizerConverter);
            }
        });
    }

    public void SetRequiredMeanPower(SZDouble? requiredMeanPower)
    {
        // Same pattern as the RMS setter: a value is written, null deletes.
        SizerCommand.CreateAndExecute("Sizer_ID_Command_SetConverterRequiredMeanPower", (graph) =>
        {
            var persistenceAccessor = new Shared.Common.Infrastructure.Commons.Persistence.PersistenceAccessor();
            persistenceAccessor.Set(new Shared.Common.PlugIn.Persistence.TstPropertyPersistence(graph));
            var converterPersistence = new ConverterPersistence(persistenceAccessor);
            if (requiredMeanPower.HasValue)
            {
                converterPersistence.SetRequiredMeanPower(_sizerConverter, requiredMeanPower.Value);
            }
            else
            {
                converterPersistence.DeleteRequiredMeanPower(_sizerConverter);
            }
        });
    }

    public void SetRequiredMaxCurrent(SZDouble? requiredMaxCurrent)
    {
        // Same pattern; this value is also deleted by SetIsOverloadValuesChecked(false).
        SizerCommand.CreateAndExecute("Sizer_ID_Command_SetConverterRequiredMaxCurrent", (graph) =>
        {
            var persistenceAccessor = new Shared.Common.Infrastructure.Commons.Persistence.PersistenceAccessor();
            persistenceAccessor.Set(new Shared.Common.PlugIn.Persistence.TstPropertyPersistence(graph));
            var converterPersistence = new ConverterPersistence(persistenceAccessor);
            if (requiredMaxCurrent.HasValue)
            {
                converterPersistence.SetRequiredMaxCurrent(_sizerConverter, requiredMaxCurrent.Value);
            }
            else
            {
                converterPersistence.DeleteRequiredMaxCurrent(_sizerConverter);
            }
        });
    }

    public void SetRequiredMaxPower(SZDouble? requiredMaxPower)
    {
        // Same pattern; like max current, this value is also deleted when the overload flag is
        // cleared.
        SizerCommand.CreateAndExecute("Sizer_ID_Command_SetConverterRequiredMaxPower", (graph) =>
        {
            var persistenceAccessor = new Shared.Common.Infrastructure.Commons.Persistence.PersistenceAccessor();
            persistenceAccessor.Set(new Shared.Common.PlugIn.Persistence.TstPropertyPersistence(graph));
            var converterPersistence = new ConverterPersistence(persistenceAccessor);
            if (requiredMaxPower.HasValue)
            {
                converterPersistence.SetRequiredMaxPower(_sizerConverter, requiredMaxPower.Value);
            }
            else
            {
                converterPersistence.DeleteRequiredMaxPower(_sizerConverter);
            }
        });
    }
}
