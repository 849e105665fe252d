// Stand-in for the instrument maker's method-writing library (not to be had).
//
// Method file format of this stand-in (an XML text file; a test or a user makes the template):
//   <Method>
//     <GlobalMethodSettings> <LCPeakWidth>20</LCPeakWidth> ... </GlobalMethodSettings>
//     <Experiment> <DIAScan> <IsolationWindow>4</IsolationWindow> ... </DIAScan> </Experiment>
//     ... more <Experiment> elements, each holding one scan element (DIAScan, MS1Scan, ...)
//   </Method>
// A modification XML (any root) holds <GlobalMethodSettings> and <Modification><Experiment><DIAScan>
// elements. Applying it sets each global setting on the method's GlobalMethodSettings, and each
// setting under a scan element on the first experiment of the method that has a scan element of
// that name: a setting that the method lacks is added, one that it has is replaced.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Brimerel.QUASANIX.MethodXMLInterface;

namespace Brimerel.QUASANIX.MethodXMLFactory
{
    public class MethodXMLContext
    {
        public MethodXMLContext(string instrument_model, string version)
        {
        }

        public IMethodXML Create()
        {
            return new MethodXML();
        }
    }

    public class MethodXML : IMethodXML
    {
        private XDocument _method;

        public void Open(string method_path)
        {
            _method = XDocument.Load(method_path);
        }

        public void ApplyMethodModificationsFromXML(string modification_xml)
        {
            var method = GetOpenMethod();
            var modifications = XDocument.Parse(modification_xml).Root;
            foreach (var global in modifications.Descendants("GlobalMethodSettings"))
            {
                var target = method.Element("GlobalMethodSettings");
                if (target == null)
                {
                    target = new XElement("GlobalMethodSettings");
                    method.AddFirst(target);
                }
                SetSettings(target, global);
            }
            foreach (var scan in modifications.Descendants("Modification").Elements("Experiment").Elements())
            {
                var target = method.Elements("Experiment").Elements(scan.Name).FirstOrDefault();
                if (target == null)
                    throw new InvalidDataException(string.Format("The method has no experiment with a {0}", scan.Name));
                SetSettings(target, scan);
            }
        }

        public void SaveAs(string method_path)
        {
            GetOpenMethod().Document.Save(method_path);
        }

        private XElement GetOpenMethod()
        {
            if (_method == null)
                throw new InvalidOperationException("No method is open");
            return _method.Root;
        }

        private static void SetSettings(XElement target, XElement settings)
        {
            foreach (var setting in settings.Elements())
            {
                var existing = target.Element(setting.Name);
                if (existing == null)
                    target.Add(new XElement(setting.Name, setting.Value));
                else
                    existing.Value = setting.Value;
            }
        }
    }
}
