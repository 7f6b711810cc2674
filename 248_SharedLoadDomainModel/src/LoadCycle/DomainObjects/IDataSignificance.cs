namespace Shared.Load.DomainModel.LoadCycle.DomainObjects;

/// <summary>
/// Data that carries a significance (number of significant digits) per value, as in
/// <see cref="Significances"/>.
/// </summary>
public interface IDataSignificance
{
    /// <summary>
    /// Special significance levels; NotAvailable marks a value that was not given and was filled in.
    /// </summary>
    enum Significance : byte
    {
        NotAvailable = 0,
    }
}
