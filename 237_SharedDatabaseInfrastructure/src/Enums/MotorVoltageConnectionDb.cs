/*
 * Lists motor connection codes as enum members, each tagged with a DbString text equal to its name
 * minus the leading underscore, which is needed because a C# identifier cannot start with a digit.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums
{
    public enum MotorVoltageConnectionDb
    {
        /// <summary>
        /// No member sets a number, so they run from 0 to 28 in declaration order: _200D is 0,
        /// _230Y is 2 and _690D is 28. Inserting a member shifts every later number.
        /// </summary>
        [DbString("200D")]
        _200D,
        [DbString("220D")]
        _220D,
        [DbString("230Y")]
        _230Y,
        [DbString("230D")]
        _230D,
        [DbString("240D")]
        _240D,
        [DbString("254D")]
        _254D,
        [DbString("345Y")]
        _345Y,
        [DbString("380Y")]
        _380Y,
        [DbString("380D")]
        _380D,
        [DbString("400Y")]
        _400Y,
        [DbString("400D")]
        _400D,
        [DbString("415Y")]
        _415Y,
        [DbString("415D")]
        _415D,
        [DbString("440Y")]
        _440Y,
        [DbString("440D")]
        _440D,
        [DbString("460Y")]
        _460Y,
        [DbString("460D")]
        _460D,
        [DbString("480Y")]
        _480Y,
        [DbString("480D")]
        _480D,
        [DbString("500Y")]
        _500Y,
        [DbString("500D")]
        _500D,
        [DbString("550Y")]
        _550Y,
        [DbString("550D")]
        _550D,
        [DbString("575Y")]
        _575Y,
        [DbString("575D")]
        _575D,
        [DbString("660Y")]
        _660Y,
        [DbString("660D")]
        _660D,
        [DbString("690Y")]
        _690Y,
        [DbString("690D")]
        _690D
    }
}
