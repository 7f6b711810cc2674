/*
 * Describes the ambient limits a device tolerates and checks an ambient temperature and
 * installation altitude against them. Each of the four bounds is optional. ToString renders
 * whichever bounds are set, for display.
 */
using Siemens.Dalrilin.CableDimensioning.Helpers;
using System.Text;

namespace Siemens.Dalrilin.CPD.DeviceSelection;

public class AmbientConditionsCapability
{
    /// <summary>
    /// A null value on any of these four bounds means that side is not checked at all.
    /// </summary>
    public double? TemperatureMax { get; set; }

    public double? TemperatureMin { get; set; }

    public int? InstallationAltitudeMax { get; set; }

    public int? InstallationAltitudeMin { get; set; }

    /// <summary>
    /// Returns false at the first bound that is set and violated, and true otherwise, so a
    /// capability with no bounds accepts every input. The altitude bounds are inclusive: with
    /// InstallationAltitudeMax 2000, an altitude of 2000 passes and 2001 fails. Temperature is
    /// compared with the IsGreater and IsLower helpers rather than plain operators.
    /// </summary>
    public bool IsCapable(double ambientTemperature, int installationAltitude)
    {
        if (this.TemperatureMax.HasValue)
        {
            if (ambientTemperature.IsGreater(this.TemperatureMax.Value))
            {
                return false;
            }
        }

        if (this.TemperatureMin.HasValue)
        {
            if (ambientTemperature.IsLower(this.TemperatureMin.Value))
            {
                return false;
            }
        }

        if (this.InstallationAltitudeMax.HasValue)
        {
            if (installationAltitude > this.InstallationAltitudeMax.Value)
            {
                return false;
            }
        }

        if (this.InstallationAltitudeMin.HasValue)
        {
            if (installationAltitude < this.InstallationAltitudeMin.Value)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Appends each set bound as Name=value, for example "ambient conditions: TemperatureMax=40".
    /// It falls back to "ambient conditions: none" when no bound is set.
    /// </summary>
    public override string ToString()
    {
        var sb = new StringBuilder("ambient conditions: ");
        bool conditionAvailable = false;
        if (this.TemperatureMax is not null)
        {
            sb.Append($"{nameof(this.TemperatureMax)}={this.TemperatureMax.Value}");
            conditionAvailable = true;
        }

        if (this.TemperatureMin is not null)
        {
            sb.Append($"{nameof(this.TemperatureMin)}={this.TemperatureMin.Value}");
            conditionAvailable = true;
        }

        if (this.InstallationAltitudeMax is not null)
        {
            sb.Append($"{nameof(this.InstallationAltitudeMax)}={this.InstallationAltitudeMax.Value}");
            conditionAvailable = true;
        }

        if (this.InstallationAltitudeMin is not null)
        {
            sb.Append($"{nameof(this.InstallationAltitudeMin)}={this.InstallationAltitudeMin.Value}");
            conditionAvailable = true;
        }

        if (conditionAvailable is false)
        {
            sb.Append("none");
        }

        return sb.ToString();
    }
}
