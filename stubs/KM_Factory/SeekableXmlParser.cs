// Stand-in for the maker's KM_Factory library (no registry serves it): reads and writes the
// attributes of an XML file, the elements named by their path from the root ("option/log").
using System;
using System.Globalization;
using System.Xml;
using KM_Factory.Exception;

namespace KM_Factory.Xml
{
    public class SeekableXmlParser : IDisposable
    {
        private readonly string xmlFile;
        private readonly XmlDocument document = new XmlDocument();

        /// <summary>
        /// logFile and append are the callers' log settings; errors are thrown to the callers,
        /// which log them.
        /// </summary>
        public SeekableXmlParser(string xmlFile, string logFile, bool append)
        {
            this.xmlFile = xmlFile;
            try
            {
                this.document.Load(xmlFile);
            }
            catch (System.Exception e)
            {
                throw new ExceptionInformation(5, "SeekableXmlParser_001", "XMLファイルを読めません => " + xmlFile, e);
            }
        }

        private XmlElement Find(string path)
        {
            XmlElement element = null;
            XmlNode parent = this.document;
            foreach (string name in path.Split('/'))
            {
                element = parent[name];
                if (element == null)
                {
                    return null;
                }
                parent = element;
            }
            return element;
        }

        public bool GetNodeAttributeString(string path, string name, out string value)
        {
            value = string.Empty;
            XmlElement element = Find(path);
            if (element == null || !element.HasAttribute(name))
            {
                return false;
            }
            value = element.GetAttribute(name);
            return true;
        }

        public bool GetNodeAttributeInt(string path, string name, out int value)
        {
            string text;
            value = 0;
            return GetNodeAttributeString(path, name, out text)
                && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        public bool SetNodeAttributeString(string path, string name, string value)
        {
            XmlElement element = Find(path);
            if (element == null)
            {
                return false;
            }
            element.SetAttribute(name, value);
            return true;
        }

        public bool SetNodeAttributeInt(string path, string name, int value)
        {
            return SetNodeAttributeString(path, name, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Removes the child elements; the element's own attributes stay.
        /// </summary>
        public bool RemoveAllChildren(string path)
        {
            XmlElement element = Find(path);
            if (element == null)
            {
                return false;
            }
            while (element.HasChildNodes)
            {
                element.RemoveChild(element.FirstChild);
            }
            return true;
        }

        public bool Append(string path, string name, string key, string value)
        {
            return Append(path, name, new string[] { key }, new string[] { value });
        }

        public bool Append(string path, string name, string[] keys, string[] values)
        {
            XmlElement element = Find(path);
            if (element == null)
            {
                return false;
            }
            XmlElement child = this.document.CreateElement(name);
            for (int i = 0; i < keys.Length; i++)
            {
                child.SetAttribute(keys[i], values[i]);
            }
            element.AppendChild(child);
            return true;
        }

        public void Save()
        {
            try
            {
                this.document.Save(this.xmlFile);
            }
            catch (System.Exception e)
            {
                throw new ExceptionInformation(5, "SeekableXmlParser_002", "XMLファイルに書き込めません => " + this.xmlFile, e);
            }
        }

        public void Dispose()
        {
        }
    }
}
