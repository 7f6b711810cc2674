/*
 * Read-only pairing of one key with a sequence of string values, both set once by the constructor.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.ValueObjects
{
    internal class KeyValuesObject
    {
        public KeyValuesObject(string key, IEnumerable<string> values)
        {
            Key = key;
            Values = values;
        }

        public string Key { get; }

        public IEnumerable<string> Values { get; }
    }
}
