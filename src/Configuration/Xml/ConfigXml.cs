/*
 * Keeps settings in an in-memory XML document and reads or writes each value by a
 * category/section/key path under the root element. LoadFromFile replaces the document only when
 * the file exists. AddValue builds any missing elements along the path through Child. Save writes
 * the whole document out.
 */
using System.IO;
using System.Xml;

namespace Configuration.Xml
{
    /// <summary>
    /// Settings held in an XML file as Category > Section > Key elements, the value being the
    /// key element's text. A missing file loads as an empty store.
    /// </summary>
    public class ConfigXml
    {
        public enum FileType { Xml }

        private XmlDocument document = new XmlDocument();

        public ConfigXml()
        {
            document.AppendChild(document.CreateElement("Configuration"));
        }

        public void LoadFromFile(string fileName, FileType fileType)
        {
            if (File.Exists(fileName))
                document.Load(fileName);
        }

        public string GetValue(string category, string section, string key, string defaultValue)
        {
            // The three names are joined into an XPath relative to the root, so "A", "B", "C"
            // selects the first A/B/C element.
            XmlNode node = document.DocumentElement.SelectSingleNode(category + "/" + section + "/" + key);
            return node == null ? defaultValue : node.InnerText;
        }

        public void AddValue(string category, string section, string key, string value, bool overwriteExisting)
        {
            // With overwriteExisting false, an existing key keeps its value.
            if (overwriteExisting || document.DocumentElement.SelectSingleNode(category + "/" + section + "/" + key) == null)
                Child(Child(Child(document.DocumentElement, category), section), key).InnerText = value;
        }

        public void Save(string fileName, FileType fileType)
        {
            document.Save(fileName);
        }

        private XmlNode Child(XmlNode parent, string name)
        {
            // Reuses the first child with this name, or appends a new empty one, so repeated adds
            // never duplicate elements.
            return parent.SelectSingleNode(name) ?? parent.AppendChild(document.CreateElement(name));
        }
    }
}
