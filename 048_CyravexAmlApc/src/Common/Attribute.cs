/*
 * Wraps a schema AttributeType behind IAttribute. Name and Value read and write the wrapped object
 * directly, and nested attributes are exposed as mapped IAttribute views.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.Common
{
    internal class Attribute : IAttribute
    {
        private readonly AttributeType _attribute;

        public Attribute(AttributeType attribute)
        {
            _attribute = attribute;
        }

        public IEnumerable<IAttribute> Attributes =>
            _attribute.Attribute is null ? Enumerable.Empty<IAttribute>() : _attribute.Attribute.Map();

        public string Name
        {
            get => _attribute.Name;
            set => _attribute.Name = value;
        }

        public object Value
        {
            get => _attribute.Value;
            set => _attribute.Value = value;
        }

        public void AddAttribute(string name, object value)
        {
            // The nested attributes are held in a fixed-size array, so they are copied into a
            // list, extended and written back as a new array. Existing names are not checked, so
            // adding a name twice leaves two entries.
            var attributeList = _attribute.Attribute?.ToList() ?? new List<AttributeType>();

            var dataType = value.GetAttributeDataType();
            attributeList.Add(new AttributeType
            {
                Name = name,
                AttributeDataType = dataType,
                Value = value.ToString()
            });

            _attribute.Attribute = attributeList.ToArray();
        }
    }
}
