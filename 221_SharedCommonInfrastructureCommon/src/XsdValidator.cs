using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace Shared.Common.Infrastructure.Commons
{
    /// <summary>
    /// Validator for XML against XSD
    /// </summary>
    public abstract class XsdValidator
    {
        /// <summary>
        /// Returns schema stream in one of two ways: from embedded resource or from blob.
        /// </summary>
        protected abstract Stream GetSchemaStream();

        /// <summary>
        /// Off by default; a subclass turns it on to allow DTD parsing.
        /// </summary>
        protected virtual bool AllowExternalEntities => false;

        /// <summary>
        /// Validates XML against schema.
        /// </summary>
        /// <param name="xmlPath">Path to XML file.</param>
        /// <returns>True if successful; false otherwise.</returns>
        public bool TryValidate(string xmlPath, [MaybeNullWhen(false)] out string issue)
        {
            // Settings must be applied to the reader before Load, because Load follows whatever
            // the reader permits.
            using var reader = XmlReader.Create(xmlPath, GetSettings());

            var document = new XmlDocument();
            // Schemas must be attached before Validate, which checks against document.Schemas.
            document.Schemas.Add(GetShecma());
            // Load is outside the try, so malformed XML and a prohibited DTD throw to the caller
            // instead of returning false.
            document.Load(reader);

            try
            {
                // With a null handler, the first schema error throws, so issue holds only that one
                // message.
                document.Validate(validationEventHandler: null);
                issue = null;
                return true;
            }
            catch (XmlSchemaValidationException e)
            {
                issue = e.Message;
                return false;
            }
        }

        /// <summary>
        /// When entities are not allowed, DTDs are prohibited and the resolver is removed, so no
        /// external resource is fetched.
        /// </summary>
        private XmlReaderSettings GetSettings() => AllowExternalEntities
            ? new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse }
            : new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };

        private XmlSchemaSet GetShecma()
        {
            var shemaSet = new XmlSchemaSet();

            // The stream is disposed after reading, so each call to GetSchemaStream must return a
            // fresh stream.
            using (Stream xsdStream = GetSchemaStream())
            {
                // Schema syntax errors throw, since no handler is given; a null result is turned
                // into InvalidOperationException.
                var xsdSchema = XmlSchema.Read(xsdStream, validationEventHandler: null)
                              ?? throw new System.InvalidOperationException("Failed to load schema");
                shemaSet.Add(xsdSchema);
            }

            return shemaSet;
        }
    }
}
