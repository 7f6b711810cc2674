/*
 * Maps a yes/no PROFINET flag onto one of two fixed option objects, each with a text id.
 * GetProfinetList enumerates both, GetProfinetPair picks one by flag, and ToString returns the
 * text id.
 */
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;

internal class ProfinetPair
{
    public static readonly ProfinetPair ProfinetDcf = new ProfinetPair(false, "WlanDistanceCalculator.Properties.ProfinetDCF");
    public static readonly ProfinetPair ProfinetIPcf = new ProfinetPair(true, "WlanDistanceCalculator.Properties.ProfinetIPcf");

    /// <summary>
    /// Private, so ProfinetDcf and ProfinetIPcf are the only instances.
    /// </summary>
    private ProfinetPair(bool hasProfinet, string textId)
    {
        HasProfinet = hasProfinet;
        TextId = textId;
    }

    public bool HasProfinet { get; private set; }
    public string TextId { get; private set; }

    /// <summary>
    /// Equality and the hash code depend only on HasProfinet.
    /// </summary>
    protected bool Equals(ProfinetPair other) => this.HasProfinet.Equals(other.HasProfinet);

    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != this.GetType()) return false;
        return this.Equals((ProfinetPair)obj);
    }

    public override int GetHashCode() => this.HasProfinet.GetHashCode();

    public static IEnumerable<ProfinetPair> GetProfinetList()
    {
        yield return ProfinetDcf;
        yield return ProfinetIPcf;
    }

    /// <summary>
    /// Passing true gives ProfinetIPcf, and false gives ProfinetDcf.
    /// </summary>
    public static ProfinetPair GetProfinetPair(bool hasProfinet) => hasProfinet ? ProfinetIPcf : ProfinetDcf;
    /// <summary>
    /// Returns the text id, not the flag.
    /// </summary>
    public override string ToString()
    {
        return TextId;
    }
}
