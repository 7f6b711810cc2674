/*
 * Upgrades a stored file to the current format using a patch description XML that is loaded once
 * in the constructor. Convert reads the file text, turns JSON into XML when the text does not
 * start with '<', and reads the file's version into Version. It then takes the patch groups newer
 * than that version in ascending order and builds a chain of patches, each created on top of the
 * previous one. Once the chain is complete, the group actions run. The final root is returned
 * along with whether its XML text changed.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Cyravex.Business.SelectionTool.Serialization;
using Cyravex.Undo;
using Newtonsoft.Json;
using TuplePatch = Cyravex.Undo.Patch<System.Xml.Linq.XElement, string, string>;

namespace Cyravex.SelectionTool.Platform.Version
{
    public class FileVersionConverter
    {
        public string Version { get; private set; }

        private readonly XElement _patchDescriptionRootElement;

        public FileVersionConverter(Stream patchDescriptionFile)
        {
            _patchDescriptionRootElement = XElement.Load(patchDescriptionFile);
        }

        /// <summary>
        /// Opens the file read-only and delegates to the stream overload, closing the file in
        /// finally. Exceptions are rethrown as new XmlException or Exception objects with the same
        /// message and the original as inner exception.
        /// </summary>
        public bool Convert(string tiaFile, out XElement root)
        {
            var file = System.IO.File.Open(tiaFile, FileMode.Open, FileAccess.Read);
            try
            {
                var fileXml = Convert(file, out root);

                return fileXml;
            }
            catch (XmlException e)
            {
                throw new XmlException(e.Message, e);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            finally
            {
                file.Close();
            }
        }

        /// <summary>
        /// The whole stream is read as UTF-8. Disposing the reader through using also closes the
        /// caller's stream.
        /// </summary>
        public bool Convert(Stream tiaFile, out XElement root)
        {
            using var streamReader = new StreamReader(tiaFile, Encoding.UTF8);
            var fileText = streamReader.ReadToEnd();
            streamReader.Close();

            // Only a leading '<' counts as XML, so text that starts with whitespace is handed to
            // the JSON converter.
            var element = XElement.Parse(IsXmlFormat(fileText) ? fileText : JsonConvert.DeserializeXmlNode(fileText).InnerXml);
            // The parsed input is serialized once here so the result can be compared against it at
            // the end.
            var fileInput = element.ToString();
            BasePatch<XElement, string, string> tuplePatch = new TuplePatch(element);
            Version = TiaXmlHelper.GetVersion(element);
            // Per PatchDescriptionXmlHelper, only groups with a version greater than the file's
            // version are included, ordered from oldest to newest.
            var patchGroups = PatchDescriptionXmlHelper.GetPatchGroupElementsFromVersion(_patchDescriptionRootElement, Version).ToList();
            var latestPatchGroups = new System.Collections.Generic.List<VersionPatchGroup<XElement, string>>();

            foreach (var patchGroup in patchGroups)
            {
                // Every selected group is created and kept, even without a Patches element, so its
                // actions still run at the end.
                var actualPatchGroup = PatchFactory.CreatePatchGroup(patchGroup);
                latestPatchGroups.Add(actualPatchGroup);

                // Only the first Patches child of a group is read.
                var patchElement = patchGroup.Elements("Patches").FirstOrDefault();

                if (patchElement == null)
                {
                    continue;
                }

                foreach (var patch in patchElement.Elements())
                {
                    // A patch element with an unknown name, or with an Action the cases below do
                    // not handle, leaves this null. The chain is then unchanged and nothing is
                    // added to the group.
                    BasePatch<XElement, string, string> actualPatch = null;

                    switch (patch.Name.LocalName)
                    {
                        case PatchDescriptionXmlHelper.Xml.Elements.InsertXmlPropertiesPatch:
                            actualPatch = PatchFactory.CreateInsertXmlPropertiesPatch(tuplePatch, patch);
                            actualPatchGroup.AddPatch(actualPatch);
                            break;

                        case PatchDescriptionXmlHelper.Xml.Elements.InsertElementFromPropertyPatch:
                            actualPatch = PatchFactory.CreateInsertXElementFromPropertyPatch(tuplePatch, patch);
                            actualPatchGroup.AddPatch(actualPatch);
                            break;

                        case PatchDescriptionXmlHelper.Xml.Elements.SurroundElementPatch:
                            actualPatch = PatchFactory.CreateSurroundElementPatch(tuplePatch, patch);
                            actualPatchGroup.AddPatch(actualPatch);
                            break;

                        // PropertyKeyPatch supports only the Replace and Remove actions; a missing
                        // Action attribute skips it.
                        case PatchDescriptionXmlHelper.Xml.Elements.PropertyKeyPatch:
                        {
                            var action = patch.Attribute(@"Action");

                            if (action == null)
                            {
                                break;
                            }

                            switch (action.Value)
                            {
                                case PatchDescriptionXmlHelper.Xml.Values.Replace:
                                    actualPatch = PatchFactory.CreateReplacePropertyKeyPatch(tuplePatch, patch);
                                    actualPatchGroup.AddPatch(actualPatch);
                                    break;

                                case PatchDescriptionXmlHelper.Xml.Values.Remove:
                                    actualPatch = PatchFactory.CreateRemovePropertyKeyPatch(tuplePatch, patch);
                                    actualPatchGroup.AddPatch(actualPatch);
                                    break;
                            }

                            break;
                        }

                        // PropertyValuePatch is applied only when its Action attribute is Replace.
                        case PatchDescriptionXmlHelper.Xml.Elements.PropertyValuePatch:
                            var value = patch.Attribute(@"Action");

                            if (value == null || value.Value != PatchDescriptionXmlHelper.Xml.Values.Replace)
                            {
                                break;
                            }

                            actualPatch = PatchFactory.CreateReplacePropertyValuePatch(tuplePatch, patch);
                            actualPatchGroup.AddPatch(actualPatch);
                            break;

                        case PatchDescriptionXmlHelper.Xml.Elements.RemoveAttributePatch:
                            actualPatch = PatchFactory.CreateRemoveAttributePatch(tuplePatch, patch);
                            actualPatchGroup.AddPatch(actualPatch);
                            break;

                        case PatchDescriptionXmlHelper.Xml.Elements.AttributeValuePatch:
                            // A missing Action attribute yields null here, which is not Replace,
                            // so the patch is skipped.
                            if (patch.Attribute(@"Action")?.Value != PatchDescriptionXmlHelper.Xml.Values.Replace)
                            {
                                break;
                            }

                            actualPatch = PatchFactory.CreateReplaceAttributeValuePatch(tuplePatch, patch);
                            actualPatchGroup.AddPatch(actualPatch);

                            break;

                        case PatchDescriptionXmlHelper.Xml.Elements.CopyElementChildPatch:
                            actualPatch = PatchFactory.CreateCopyElementChildPatch(tuplePatch, patch);
                            actualPatchGroup.AddPatch(actualPatch);
                            break;
                    }

                    if (actualPatch != null)
                    {
                        tuplePatch = actualPatch;
                    }
                }
            }

            // Group actions run only after every patch has been chained, in the same ascending
            // version order.
            latestPatchGroups.ForEach(patchGroup => patchGroup.CallPatchActions());

            // The result is taken from the last patch in the chain, which is the original wrapper
            // when no patch was created.
            root = tuplePatch.Value;

            // Both sides are XElement.ToString output, so a conversion that leaves the serialized
            // XML identical reports false.
            return (root.ToString() != fileInput);
        }

        private static bool IsXmlFormat(string fileText)
        {
            return fileText.StartsWith('<');
        }
    }
}
