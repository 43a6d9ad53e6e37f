using System;
using System.Xml;

namespace IDS
{
    /// <summary>
    /// XmlTextReader subclass that reads back what IDSXmlTextWriter writes: each value as one
    /// element, read in the order it was written.
    /// </summary>
    public class IDSXmlTextReader : XmlTextReader
    {
        public IDSXmlTextReader(string filename) : base(filename)
        {
        }

        /// <summary>
        /// When the next element is elementID and holds content, reads its start tag and returns
        /// true; otherwise the reader stays where it is.
        /// </summary>
        public bool HasData(string elementID)
        {
            if (MoveToContent() != XmlNodeType.Element || Name != elementID || IsEmptyElement)
                return false;
            ReadStartElement(elementID);
            return true;
        }

        public string GetElementVal(string elementID)
        {
            return ReadElementString(elementID);
        }

        public int GetElementValInt(string elementID)
        {
            return XmlConvert.ToInt32(GetElementVal(elementID));
        }
    }
}
