/*
 * Writes one motor selection as XML children under a caller-supplied parent element: an
 * inertia_ratio element carrying the three inertia values, a motor element, and a gearbox element
 * only when a gearbox order number is present. Each string is stored as an attribute exactly as
 * passed.
 */
using System.Xml;

namespace Desktop.Motor.Infrastructure.ProjectExport
{
    public interface IMotorExportFormatter
    {
        void FormatExport(string motorName, string motorOrderNumber, string gearboxOrderNumber, string jExt, string jInt, string ratio, XmlElement xmlParent);
    }

    public class MotorExportFormatter : IMotorExportFormatter
    {
        public void FormatExport(string motorName, string motorOrderNumber, string gearboxOrderNumber, string jExt, string jInt, string ratio, XmlElement xmlParent)
        {
            // New elements must come from the parent's own document, or AppendChild would reject
            // them.
            XmlDocument xmlDoc = xmlParent.OwnerDocument;

            XmlElement xmlInertiaRatio = xmlDoc.CreateElement("inertia_ratio");
            xmlInertiaRatio.SetAttribute("j_ext", jExt);
            xmlInertiaRatio.SetAttribute("j_int", jInt);
            xmlInertiaRatio.SetAttribute("ratio", ratio);

            xmlParent.AppendChild(xmlInertiaRatio);

            XmlElement xmlMotor = xmlDoc.CreateElement("motor");
            xmlMotor.SetAttribute("mlfb", motorOrderNumber);
            xmlMotor.SetAttribute("name", motorName);
            xmlParent.AppendChild(xmlMotor);

            // A null, empty or whitespace-only gearbox number leaves the parent with two children
            // instead of three.
            if (string.IsNullOrWhiteSpace(gearboxOrderNumber))
            {
                return;
            }

            XmlElement xmlGearbox = xmlDoc.CreateElement("gearbox");
            xmlGearbox.SetAttribute("mlfb", gearboxOrderNumber);
            // The gearbox element reuses the motor name, so only its mlfb differs from the motor
            // element.
            xmlGearbox.SetAttribute("name", motorName);
            xmlParent.AppendChild(xmlGearbox);
        }
    }
}
