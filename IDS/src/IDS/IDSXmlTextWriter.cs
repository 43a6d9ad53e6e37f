/*
 * Writes XML in the layout IDSXmlNav reads back: one element per value, lists as one text value
 * with ",,," before each item, and dictionaries of string lists as one Value child per key. Each
 * call writes a complete element, so calls can follow one another inside whatever element the
 * caller has opened.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace IDS
{
    public class IDSXmlTextWriter : XmlTextWriter
    {
        /// <summary>
        /// A null encoding makes XmlTextWriter write UTF-8 with no encoding declaration.
        /// </summary>
        public IDSXmlTextWriter(string filename) : base(filename, null)
        {
        }
        public IDSXmlTextWriter(System.IO.Stream stream) : base(stream, null)
        {
        }

        public void SetElementVal(string elementID, object val)
        {
            base.WriteStartElement(elementID);

            // WriteValue rejects null, so a null value is written as an empty element.
            if (val == null)
                val = "";

            base.WriteValue(val);

            base.WriteEndElement();
        }
        public void SetElementValList<T>(string elementID, List<T> list)
        {
            this.SetElementValList<T>(elementID, list, null, null);
        }
        /// <summary>
        /// Example: a List&lt;int&gt; of 3 and 7 becomes ",,,3,,,7"; an empty list writes empty
        /// text, which reads back as an empty array.
        /// </summary>
        public void SetElementValList<T>(string elementID, List<T> list, string attr, string attr_val)
        {
            base.WriteStartElement(elementID);
            if (!string.IsNullOrEmpty(attr))
            {
                this.WriteAttributeString(attr, attr_val);
            }

            StringBuilder str = new StringBuilder();
            // For a List<object> each item is tagged with its own runtime type, so
            // GetElementValArray<object> can convert it back. A null item is tagged as object.
            if (typeof(T) == typeof(object) && list.Count > 0)
            {
                list.ForEach(delegate(T val)
                {
                    Type itemType = val == null ? typeof(object) : val.GetType();
                    str.Append(",,,");
                    str.Append(val + "[Type:" + itemType.FullName + "]");
                });

            }
            else
            {
                list.ForEach(delegate(T val)
                {
                    str.Append(",,,");
                    str.Append(val);
                });
            }

            base.WriteValue(str.ToString());

            base.WriteEndElement();
        }
        public static String UTF8ByteArrayToString(Byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            String constructedString = encoding.GetString(characters);
            return constructedString;
        }
        /// <summary>
        /// Entries come out in the dictionary's sorted key order, each as a Value element with its
        /// key in a Key attribute.
        /// </summary>
        public void SetElementValDictOfLists(string elementName, SortedDictionary<string,List<string>> dict)
        {
            base.WriteStartElement(elementName);
            foreach (KeyValuePair<string, List<string>> each in dict)
            {
                this.SetElementValList<string>("Value", each.Value, "Key", each.Key);
            }
            base.WriteEndElement();
        }
    }
}
