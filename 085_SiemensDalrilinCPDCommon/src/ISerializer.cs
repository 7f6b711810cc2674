/*
 * Turns class instances into strings and back, and tells whether an exception came from
 * serialization. Some overloads choose whether enums are written as strings.
 */
using System;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface ISerializer
    {
        T Deserialize<T>(string toDeserialize) where T : class;
        T Deserialize<T>(string toDeserialize, bool enumsAsStrings) where T : class;
        string Serialize<T>(T toSerialize) where T : class;
        string Serialize<T>(T toSerialize, bool enumsAsStrings) where T : class;
        bool IsSerializationException(Exception ex);
    }
}
