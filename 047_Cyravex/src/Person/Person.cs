/*
 * Holds a name, an email address and a description. It can be serialized through XML attributes or
 * read from a SerializationInfo, and a list type groups several of them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Cyravex.Person {
    [Serializable]
    [DebuggerDisplay("Name={Name}, EmailAddress={EmailAddress}")]
    public class Person {
        public Person() { }

        /// <summary>
        /// Reads the three values under the same names the XmlAttribute declarations use. GetString
        /// throws SerializationException if a name is absent from info.
        /// </summary>
        protected
        Person(SerializationInfo info) {
            Name = info.GetString("Name");
            EmailAddress = info.GetString("EmailAddress");
            Description = info.GetString("Description");
        }

        [XmlAttribute("EmailAddress")]
        public string EmailAddress { get; set; }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("Description")]
        public string Description { get; set; }
    }

    [Serializable]
    public class PersonCollection : List<Person> { }
}
