/*
 * Classifies each SignalConnectionType value through pure switch expressions. It maps a value to
 * an EndpointDevice or a display name, and answers slot, interface, cabinet, temperature, 24 V
 * consumption and encoder safety questions about it. The methods share no state and can be called
 * in any order. Any value without a switch arm falls to the default arm, which gives None,
 * "Unknown", UNKNOWN or false. A few methods build on others: IsSmxWith24vConsumption ORs the SMC
 * and SME checks, and CanBeUsedForDualEncoderSafety widens the single-encoder set.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Cable.DomainModel;

public static class SignalConnectionTypeEnumExtension
{
    /// <summary>
    /// The SIG_INT_SMC variants map to the same device as their SIG_SMC counterparts. All three
    /// SMC30 connector variants (terminals, SubD, both) collapse to SMC30. Values with no arm give
    /// None through the default arm, for example SIG_TEMPERATURE_SME120, SIG_BRAKE and the SIG_INT
    /// interface values.
    /// </summary>
    public static EndpointDevice GetEndpointDevice(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_SMC10 => EndpointDevice.SMC10,
            SignalConnectionType.SIG_SMC20 => EndpointDevice.SMC20,
            SignalConnectionType.SIG_SMC30_TERMINALS => EndpointDevice.SMC30,
            SignalConnectionType.SIG_SMC30_SUBD => EndpointDevice.SMC30,
            SignalConnectionType.SIG_SMC30_TERMINALS_SUBD => EndpointDevice.SMC30,
            SignalConnectionType.SIG_INT_SMC10 => EndpointDevice.SMC10,
            SignalConnectionType.SIG_INT_SMC20 => EndpointDevice.SMC20,
            SignalConnectionType.SIG_INT_SMC30_TERMINALS => EndpointDevice.SMC30,
            SignalConnectionType.SIG_INT_SMC30_SUBD => EndpointDevice.SMC30,
            SignalConnectionType.SIG_INT_SMC30_TERMINALS_SUBD => EndpointDevice.SMC30,
            SignalConnectionType.SIG_SMC40 => EndpointDevice.SMC40,
            SignalConnectionType.SIG_SME20 => EndpointDevice.SME20,
            SignalConnectionType.SIG_SME25 => EndpointDevice.SME25,
            SignalConnectionType.SIG_SME120 => EndpointDevice.SME120,
            SignalConnectionType.SIG_SME125 => EndpointDevice.SME125,
            SignalConnectionType.SIG_TEMPERATURE_TM120 => EndpointDevice.TM120,
            SignalConnectionType.SIG_DQ => EndpointDevice.None,          
            _ => EndpointDevice.None
        };
    }

    /// <summary>
    /// useSecondSlot is read only in the SIG_SMC40 arm: null gives "SMC40", true gives "SMC40/2"
    /// and false gives "SMC40/1". For every other value the argument is ignored.
    /// </summary>
    public static string GetSmxName(this SignalConnectionType signalConnectionType, bool? useSecondSlot = null)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_INT_M12HTL or SignalConnectionType.SIG_INT_M12SSI or SignalConnectionType.SIG_INT_M12HTL_M12SSI or SignalConnectionType.SIG_INT_TERMINALS or SignalConnectionType.SIG_INT_SUBD or SignalConnectionType.SIG_INT_TERMINALS_SUBD => "integrated",
            SignalConnectionType.SIG_SMC10 or SignalConnectionType.SIG_INT_SMC10 => "SMC10",
            SignalConnectionType.SIG_SMC20 or SignalConnectionType.SIG_INT_SMC20 => "SMC20",
            SignalConnectionType.SIG_SMC30_TERMINALS or SignalConnectionType.SIG_SMC30_SUBD or SignalConnectionType.SIG_SMC30_TERMINALS_SUBD or SignalConnectionType.SIG_INT_SMC30_TERMINALS or SignalConnectionType.SIG_INT_SMC30_SUBD or SignalConnectionType.SIG_INT_SMC30_TERMINALS_SUBD => "SMC30",
            SignalConnectionType.SIG_SMC40 => useSecondSlot.HasValue ? useSecondSlot.Value ? "SMC40/2" : "SMC40/1" : "SMC40",
            SignalConnectionType.SIG_SME20 => "SME20",
            SignalConnectionType.SIG_SME25 => "SME25",
            SignalConnectionType.SIG_SME120 => "SME120",
            SignalConnectionType.SIG_SME125 => "SME125",
            SignalConnectionType.SIG_TEMPERATURE_TM120 => "TM120",
            SignalConnectionType.SIG_TEMPERATURE_SME120 => "SME120",
            SignalConnectionType.SIG_TEMPERATURE_SME125 => "SME125",
            SignalConnectionType.SIG_BRAKE => "Brake",
            SignalConnectionType.SIG_TEMPERATURE => "Temperature",
            SignalConnectionType.SIG_DQ => "DRIVE-CLiQ",
            _ => "Unknown"
        };
    }

    /// <summary>
    /// Returns true for exactly two values, SIG_TEMPERATURE_SME120 and SIG_TEMPERATURE_SME125.
    /// These are the same values that GetFittingDmsConnectionType maps to a non-UNKNOWN result.
    /// </summary>
    public static bool DmsUsesFixTheSecondSlot(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_TEMPERATURE_SME120 or SignalConnectionType.SIG_TEMPERATURE_SME125 => true,
            _ => false
        };
    }

    /// <summary>
    /// SIG_SMC40 is also the only value whose name in GetSmxName depends on useSecondSlot.
    /// </summary>
    public static bool UseSecondSmxSlotMayBeChanged(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType == SignalConnectionType.SIG_SMC40;
    }

    /// <summary>
    /// The false set is the four values of IsSme12X plus SIG_SMC40. Any other value, including
    /// UNKNOWN and unlisted values, reports a single slot.
    /// </summary>
    public static bool HasOneSlotOnly(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_SMC40 or SignalConnectionType.SIG_SME120 or SignalConnectionType.SIG_SME125 or SignalConnectionType.SIG_TEMPERATURE_SME120 or SignalConnectionType.SIG_TEMPERATURE_SME125 => false,
            _ => true
        };
    }

    /// <summary>
    /// Matches the same four values as IsSme12X, so the two methods agree for every input.
    /// </summary>
    public static bool HasTemperatureAndEncoderSlot(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_SME120 or SignalConnectionType.SIG_SME125 or SignalConnectionType.SIG_TEMPERATURE_SME120 or SignalConnectionType.SIG_TEMPERATURE_SME125 => true,
            _ => false
        };
    }

    /// <summary>
    /// Differs from UsesInterfaceDq in both directions. This method is true for SIG_SME120,
    /// SIG_SME125 and SIG_TEMPERATURE_TM120, which UsesInterfaceDq rejects. It is false for SIG_DQ
    /// itself, which UsesInterfaceDq accepts.
    /// </summary>
    public static bool HasDqPart(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_SMC10 or 
            SignalConnectionType.SIG_SMC20 or 
            SignalConnectionType.SIG_SMC30_SUBD or 
            SignalConnectionType.SIG_SMC30_TERMINALS or 
            SignalConnectionType.SIG_SMC30_TERMINALS_SUBD or 
            SignalConnectionType.SIG_INT_SMC10 or 
            SignalConnectionType.SIG_INT_SMC20 or 
            SignalConnectionType.SIG_INT_SMC30_SUBD or 
            SignalConnectionType.SIG_INT_SMC30_TERMINALS or 
            SignalConnectionType.SIG_INT_SMC30_TERMINALS_SUBD or 
            SignalConnectionType.SIG_SMC40 or 
            SignalConnectionType.SIG_SME20 or
            SignalConnectionType.SIG_SME25 or
            SignalConnectionType.SIG_SME120 or
            SignalConnectionType.SIG_SME125 or
            SignalConnectionType.SIG_TEMPERATURE_TM120 or
            SignalConnectionType.SIG_TEMPERATURE_SME120 or
            SignalConnectionType.SIG_TEMPERATURE_SME125 => true,
            _ => false
        };
    }

    /// <summary>
    /// Checks the same six values as IsSme, so HasSme and IsSme return the same result for every
    /// value.
    /// </summary>
    public static bool HasSme(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_SME20 or
            SignalConnectionType.SIG_SME25 or
            SignalConnectionType.SIG_SME120 or
            SignalConnectionType.SIG_SME125 or
            SignalConnectionType.SIG_TEMPERATURE_SME120 or
            SignalConnectionType.SIG_TEMPERATURE_SME125 => true,
            _ => false
        };
    }

    /// <summary>
    /// The combined value SIG_INT_M12HTL_M12SSI is true here and in UsesInterfaceM12Ssi, so one
    /// connection can report both M12 interfaces.
    /// </summary>
    public static bool UsesInterfaceM12Htl(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_INT_M12HTL or SignalConnectionType.SIG_INT_M12HTL_M12SSI => true,
            _ => false
        };
    }

    public static bool UsesInterfaceM12Ssi(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_INT_M12SSI or SignalConnectionType.SIG_INT_M12HTL_M12SSI => true,
            _ => false
        };
    }

    /// <summary>
    /// SIG_INT_TERMINALS_SUBD is true here and in UsesInterfaceSubD; the single-connector values
    /// are true in only one of the two.
    /// </summary>
    public static bool UsesInterfaceTerminals(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_INT_TERMINALS or SignalConnectionType.SIG_INT_TERMINALS_SUBD => true,
            _ => false
        };
    }

    public static bool UsesInterfaceSubD(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_INT_SUBD or SignalConnectionType.SIG_INT_TERMINALS_SUBD => true,
            _ => false
        };
    }

    /// <summary>
    /// Besides SIG_DQ, the set holds every SMC value, both cabinet-option and plain, plus
    /// SIG_SME20, SIG_SME25 and the two temperature SME values. It leaves out SIG_SME120,
    /// SIG_SME125 and SIG_TEMPERATURE_TM120.
    /// </summary>
    public static bool UsesInterfaceDq(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_SMC10 or
            SignalConnectionType.SIG_SMC20 or
            SignalConnectionType.SIG_SMC30_TERMINALS or
            SignalConnectionType.SIG_SMC30_SUBD or
            SignalConnectionType.SIG_SMC30_TERMINALS_SUBD or
            SignalConnectionType.SIG_INT_SMC10 or
            SignalConnectionType.SIG_INT_SMC20 or
            SignalConnectionType.SIG_INT_SMC30_TERMINALS or
            SignalConnectionType.SIG_INT_SMC30_SUBD or
            SignalConnectionType.SIG_INT_SMC30_TERMINALS_SUBD or
            SignalConnectionType.SIG_SMC40 or
            SignalConnectionType.SIG_SME20 or
            SignalConnectionType.SIG_SME25 or
            SignalConnectionType.SIG_TEMPERATURE_SME120 or
            SignalConnectionType.SIG_TEMPERATURE_SME125 or
            SignalConnectionType.SIG_DQ => true,
            _ => false
        };
    }

    /// <summary>
    /// True for every SIG_INT value, every plain SMC value, SIG_TEMPERATURE_TM120 and SIG_DQ. The
    /// SME and temperature SME values, SIG_BRAKE, SIG_TEMPERATURE and UNKNOWN are not
    /// cabinet-internal.
    /// </summary>
    public static bool IsCabinetInternal(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_INT_M12HTL or
            SignalConnectionType.SIG_INT_M12SSI or
            SignalConnectionType.SIG_INT_M12HTL_M12SSI or
            SignalConnectionType.SIG_INT_TERMINALS or
            SignalConnectionType.SIG_INT_SUBD or 
            SignalConnectionType.SIG_INT_TERMINALS_SUBD or
            SignalConnectionType.SIG_SMC10 or
            SignalConnectionType.SIG_SMC20 or
            SignalConnectionType.SIG_SMC30_TERMINALS or
            SignalConnectionType.SIG_SMC30_SUBD or 
            SignalConnectionType.SIG_SMC30_TERMINALS_SUBD or
            SignalConnectionType.SIG_INT_SMC10 or
            SignalConnectionType.SIG_INT_SMC20 or
            SignalConnectionType.SIG_INT_SMC30_TERMINALS or
            SignalConnectionType.SIG_INT_SMC30_SUBD or
            SignalConnectionType.SIG_INT_SMC30_TERMINALS_SUBD or 
            SignalConnectionType.SIG_SMC40 or
            SignalConnectionType.SIG_TEMPERATURE_TM120 or
            SignalConnectionType.SIG_DQ => true,
            _ => false
        };
    }

    /// <summary>
    /// Only the five SIG_INT_SMC values qualify. They are a strict subset of IsCabinetInternal, so
    /// every cabinet option is also cabinet-internal.
    /// </summary>
    public static bool IsCabinetOption(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_INT_SMC10 or
            SignalConnectionType.SIG_INT_SMC20 or
            SignalConnectionType.SIG_INT_SMC30_TERMINALS or
            SignalConnectionType.SIG_INT_SMC30_SUBD or
            SignalConnectionType.SIG_INT_SMC30_TERMINALS_SUBD => true,
            _ => false
        };
    }

    /// <summary>
    /// Includes the generic SIG_TEMPERATURE as well as the three device-specific temperature
    /// values.
    /// </summary>
    public static bool IsTemperatureConnection(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_TEMPERATURE or 
            SignalConnectionType.SIG_TEMPERATURE_TM120 or 
            SignalConnectionType.SIG_TEMPERATURE_SME120 or
            SignalConnectionType.SIG_TEMPERATURE_SME125 => true,
            _ => false
        };
    }

    /// <summary>
    /// Inverse of GetFittingTemperatureConnectionType for the SME12x pair. SIG_TEMPERATURE_SME125
    /// gives SIG_SME125, and passing that back gives SIG_TEMPERATURE_SME125 again. Any other input,
    /// including a plain SME value, returns UNKNOWN.
    /// </summary>
    public static SignalConnectionType GetFittingDmsConnectionType(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_TEMPERATURE_SME120 => SignalConnectionType.SIG_SME120,
            SignalConnectionType.SIG_TEMPERATURE_SME125 => SignalConnectionType.SIG_SME125,
            _ => SignalConnectionType.UNKNOWN
        };
    }
    
    /// <summary>
    /// Accepts only SIG_SME120 and SIG_SME125. Passing a temperature value, or any other value,
    /// gives UNKNOWN, so callers should check for UNKNOWN before using the result.
    /// </summary>
    public static SignalConnectionType GetFittingTemperatureConnectionType(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_SME120 => SignalConnectionType.SIG_TEMPERATURE_SME120,
            SignalConnectionType.SIG_SME125 => SignalConnectionType.SIG_TEMPERATURE_SME125,
            _ => SignalConnectionType.UNKNOWN
        };
    }

    /// <summary>
    /// Covers both the plain and the temperature SME120/SME125 values, unlike
    /// IsSmeWith24vConsumption, which takes only the plain ones.
    /// </summary>
    public static bool IsSme12X(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_SME120 or
            SignalConnectionType.SIG_SME125 or
            SignalConnectionType.SIG_TEMPERATURE_SME120 or
            SignalConnectionType.SIG_TEMPERATURE_SME125 => true,
            _ => false
        };
    }

    /// <summary>
    /// Adds SIG_SME20 and SIG_SME25 to the four IsSme12X values, six values in all.
    /// </summary>
    public static bool IsSme(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_SME20 or
            SignalConnectionType.SIG_SME25 or
            SignalConnectionType.SIG_SME120 or
            SignalConnectionType.SIG_SME125 or
            SignalConnectionType.SIG_TEMPERATURE_SME120 or
            SignalConnectionType.SIG_TEMPERATURE_SME125 => true,
            _ => false
        };
    }

    /// <summary>
    /// Only the plain SMC values and SIG_SMC40 are listed. The five SIG_INT_SMC cabinet-option
    /// values return false, although GetEndpointDevice maps them to the same devices.
    /// </summary>
    public static bool IsSmcWith24vConsumption(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_SMC10 or 
            SignalConnectionType.SIG_SMC20 or 
            SignalConnectionType.SIG_SMC30_TERMINALS or
            SignalConnectionType.SIG_SMC30_SUBD or
            SignalConnectionType.SIG_SMC30_TERMINALS_SUBD or
            SignalConnectionType.SIG_SMC40 => true,
            _ => false
        };
    }

    /// <summary>
    /// The temperature SME values are left out, so SIG_TEMPERATURE_SME120 returns false while
    /// SIG_SME120 returns true.
    /// </summary>
    public static bool IsSmeWith24vConsumption(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_SME20 or
            SignalConnectionType.SIG_SME25 or
            SignalConnectionType.SIG_SME120 or
            SignalConnectionType.SIG_SME125 => true,
            _ => false
        };
    }

    /// <summary>
    /// The two checks share no value, so the union is exactly ten values: six SMC and four SME.
    /// </summary>
    public static bool IsSmxWith24vConsumption(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType.IsSmcWith24vConsumption() || signalConnectionType.IsSmeWith24vConsumption();
    }
    
    /// <summary>
    /// Kept apart from IsSmxWith24vConsumption, which returns false for SIG_TEMPERATURE_TM120.
    /// </summary>
    public static bool HasTmWith24vConsumption(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType == SignalConnectionType.SIG_TEMPERATURE_TM120;
    }

    /// <summary>
    /// Eight values qualify. Among the SMC family only SMC20 (plain and cabinet-option) and SMC40
    /// are listed, so SMC10 and every SMC30 variant return false.
    /// </summary>
    public static bool CanBeUsedForSingleEncoderSafety(this SignalConnectionType signalConnectionType)
    {
        return signalConnectionType switch
        {
            SignalConnectionType.SIG_DQ or
            SignalConnectionType.SIG_SMC20 or
            SignalConnectionType.SIG_INT_SMC20 or
            SignalConnectionType.SIG_SMC40 or
            SignalConnectionType.SIG_SME20 or
            SignalConnectionType.SIG_SME120 or
            SignalConnectionType.SIG_SME25 or
            SignalConnectionType.SIG_SME125 => true,
            _ => false
        };
    }

    /// <summary>
    /// Short-circuits on the single-encoder set first. The switch then adds the twelve SIG_INT
    /// interface and SMC30 variants, so those values qualify only for dual-encoder use. SIG_SMC10
    /// and SIG_INT_SMC10 appear in neither set and return false here as well.
    /// </summary>
    public static bool CanBeUsedForDualEncoderSafety(this SignalConnectionType signalConnectionType)
    {
        return
            signalConnectionType.CanBeUsedForSingleEncoderSafety() ||
            signalConnectionType switch
            {
                SignalConnectionType.SIG_INT_M12HTL or
                SignalConnectionType.SIG_INT_M12SSI or
                SignalConnectionType.SIG_INT_M12HTL_M12SSI or
                SignalConnectionType.SIG_INT_TERMINALS or
                SignalConnectionType.SIG_INT_SUBD or
                SignalConnectionType.SIG_INT_TERMINALS_SUBD or
                SignalConnectionType.SIG_SMC30_TERMINALS or
                SignalConnectionType.SIG_SMC30_SUBD or
                SignalConnectionType.SIG_SMC30_TERMINALS_SUBD or
                SignalConnectionType.SIG_INT_SMC30_TERMINALS or
                SignalConnectionType.SIG_INT_SMC30_SUBD or
                SignalConnectionType.SIG_INT_SMC30_TERMINALS_SUBD => true,
                _ => false
            };
    }
}
