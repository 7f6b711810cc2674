namespace Cyravex;

/// <summary>
/// Defines a generic converter for converting value to Type <typeparamref name="TTo"/> and back to type <typeparamref name="TFrom"/>.
/// </summary>
/// <typeparam name="TFrom">Type converted from.</typeparam>
/// <typeparam name="TTo">Type converted to.</typeparam>
public interface IValueConverter<TFrom, TTo>
{
    /// <summary>
    /// Converts from <typeparamref name="TFrom"/> to <typeparamref name="TTo"/>.
    /// </summary>
    /// <param name="from">The object to convert from.</param>
    TTo ConvertFrom(TFrom from);
    /// <summary>
    /// Converts from <typeparamref name="TTo"/> back to <typeparamref name="TFrom"/>.
    /// </summary>
    /// <param name="to">The object to convert back to.</param>
    TFrom ConvertTo(TTo to);
}
