/*
 * Holds an amount per time span and rescales it to per-minute, per-hour, per-day or per-year rates
 * by dividing through the span's tick count.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

public class Frequency
{
    public Frequency(double amount, TimeSpan perTime)
    {
        Amount = amount;
        PerTime = perTime;
    }

    public double Amount { get; }
    public TimeSpan PerTime { get; }

    public double PerDay()
    {
        var day = PerTime.Ticks / (double)TimeSpan.TicksPerDay;
        return Amount / day;
    }

    public double PerHour()
    {
        var hour = PerTime.Ticks / (double)TimeSpan.TicksPerHour;
        return Amount / hour;
    }

    public double PerMinute()
    {
        var minute = PerTime.Ticks / (double)TimeSpan.TicksPerMinute;
        return Amount / minute;
    }

    public double  PerYear()
    {
        // A year is fixed at 365 days; for example, 2 per 12 hours gives year = 0.5/365 and a
        // result of 1460. A zero span divides by zero.
        var year = PerTime.Ticks / (double)TimeSpan.TicksPerDay / 365.0;
        return Amount / year;
    }
}
