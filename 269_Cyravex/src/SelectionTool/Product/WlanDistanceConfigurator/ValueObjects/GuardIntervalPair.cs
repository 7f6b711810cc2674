/*
 * Holds the two guard interval choices as fixed instances, each pairing an integer interval with a
 * text id. GetGuardIntervalList enumerates both choices in the order 400 then 800.
 * GetGuardIntervalValue turns a text id string back into its interval.
 */
using System;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;

internal class GuardIntervalPair
{
    public static readonly GuardIntervalPair GuardInterval400Nm = new GuardIntervalPair(400, "WlanDistanceCalculator.Settings.GuardIntervall.400Ns");
    public static readonly GuardIntervalPair GuardInterval800Nm = new GuardIntervalPair(800, "WlanDistanceCalculator.Settings.GuardIntervall.800Ns");

    private const string FourHundred = "WlanDistanceCalculator.Settings.GuardIntervall.400Ns";
    private const string EightHundred = "WlanDistanceCalculator.Settings.GuardIntervall.800Ns";

    /// <summary>
    /// Private, so the two static fields are the only instances.
    /// </summary>
    private GuardIntervalPair(int interval, string textId)
    {
        Interval = interval;
        TextId = textId;
    }

    public int Interval { get; private set; }
    public string TextId { get; private set; }

    /// <summary>
    /// Equality and the hash code use Interval alone, and TextId plays no part.
    /// </summary>
    protected bool Equals(GuardIntervalPair other) => this.Interval == other.Interval;

    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Requires the exact runtime type, not just a compatible one.
        if (obj.GetType() != this.GetType()) return false;
        return this.Equals((GuardIntervalPair)obj);
    }

    public static IEnumerable<GuardIntervalPair> GetGuardIntervalList()
    {
        yield return GuardInterval400Nm;
        yield return GuardInterval800Nm;
    }

    /// <summary>
    /// Compares the whole text id exactly: the 800 id gives 800, the 400 id gives 400, and any
    /// other string, including null, gives null.
    /// </summary>
    public static int? GetGuardIntervalValue(string value) =>
        value == EightHundred ? 800 :
        value == FourHundred ? 400 :
        null;

    public override int GetHashCode() => this.Interval;
}
