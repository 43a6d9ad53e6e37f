/*
 * Wraps an XPathNavigator as a cursor for reading XML: the cursor moves down to a named child,
 * typed values are read from that child's children, and the caller moves back up. Most readers
 * find a child by name, take its text and parse it. The list, array and dictionary readers split
 * the text on the ",,," separator that IDSXmlTextWriter writes. Every method shares the one
 * navigator, so a successful MoveToChild leaves the cursor on the child until MoveToParent is
 * called. HasChild and GetElementVal return it to where they began.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Globalization;

namespace IDS
{
    public class IDSXmlNav
    {
        /// <summary>
        /// Set only by the file and stream constructors; the navigator constructor leaves it null.
        /// </summary>
        XmlDocument doc;

        XPathNavigator _nav;
        public XPathNavigator Nav { get { return _nav; } }

        /// <summary>
        /// Starts at float.MaxValue and changes only through the Version setter.
        /// </summary>
        private float version = float.MaxValue;

        public IDSXmlNav(string filename)
        {
            doc = new XmlDocument();
            doc.Load(filename);

            _nav = doc.CreateNavigator();

            _nav.MoveToRoot();
        }

        public IDSXmlNav(Stream s)
        {
            doc = new XmlDocument();
            doc.Load(s);

            _nav = doc.CreateNavigator();

            _nav.MoveToRoot();
        }

        /// <summary>
        /// Stores the given navigator itself, so each move made through this wrapper moves that
        /// navigator too; used to read single nodes returned by XPath iterators.
        /// </summary>
        public IDSXmlNav(XPathNavigator newnav)
        {
            _nav = newnav;
        }

        public float Version
        {
            get { return version; }
            set { version = value; }
        }

        public bool MoveToChild(string element)
        {
            return this.MoveToChild(element, null, null);
        }

        /// <summary>
        /// On success the cursor stays on the matching child; on failure it goes back to the
        /// element it started from. A null or empty attribute name matches on the element name
        /// alone.
        /// </summary>
        public bool MoveToChild(string element, string attribute, string attr_val)
        {
            if (this.Nav.HasChildren)
            {
                this.Nav.MoveToFirstChild();
                if (!this.MoveToElement(element, attribute, attr_val))
                {
                    // MoveToElement has left the cursor on the last child it tried, so this
                    // restores the starting position.
                    this.Nav.MoveToParent();
                    return false;
                }
                return true;
            }
            return false;
        }

        public bool MoveToElement(string element)
        {
            return this.MoveToElement(element, null, null);
        }

        /// <summary>
        /// Scans from the first sibling, not from the cursor onward, and stops on the first whose
        /// name matches and, if an attribute is given, whose attribute equals attr_val; with no
        /// match the cursor is left on the last sibling.
        /// </summary>
        public bool MoveToElement(string element, string attribute, string attr_val)
        {
            this.Nav.MoveToFirst();
            do
            {
                if (this.Nav.Name == element)
                {
                    if (!string.IsNullOrEmpty(attribute))
                    {
                        string attr = this.GetAttribute(attribute);
                        // A missing attribute reads as an empty string, so an attr_val of ""
                        // matches elements that lack the attribute.
                        if (attr == attr_val)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            } while (this.Nav.MoveToNext());

            return false;
        }

        public void MoveToParent()
        {
            this.Nav.MoveToParent();
        }

        /// <summary>
        /// Returns whether any direct child has this name, and always leaves the cursor on the
        /// element it started from.
        /// </summary>
        public bool HasChild(string elementName)
        {
            bool retVal = false;
            if (this.Nav.HasChildren)
            {
                this.Nav.MoveToFirstChild();
                do
                {
                    if (this.Nav.Name == elementName)
                    {
                        retVal = true;
                    }
                }
                while (this.Nav.MoveToNext() && !retVal);
                this.Nav.MoveToParent();
            }
            return retVal;
        }

        /// <summary>
        /// With a null or empty name, returns the current node's own text; otherwise returns the
        /// text of the first direct child with that name, or null when there is none.
        /// </summary>
        public string GetElementVal(string elementName)
        {
            string retVal = null;
            if (string.IsNullOrEmpty(elementName))
                retVal = this.Nav.Value;
            else if (this.Nav.HasChildren)
            {
                this.Nav.MoveToFirstChild();
                do
                {
                    if (this.Nav.Name == elementName)
                    {
                        retVal = this.Nav.Value;
                    }
                }
                while (this.Nav.MoveToNext() && retVal == null);
                this.Nav.MoveToParent();
            }
            return retVal;
        }

        public bool GetElementValBool(string elementname)
        {
            // bool.Parse ignores case, so "true" as written by the writer reads back; a missing
            // element gives null and Parse throws.
            return bool.Parse(this.GetElementVal(elementname));
        }

        public int GetElementValInt(string elementname)
        {
            return int.Parse(this.GetElementVal(elementname));
        }

        public float GetElementValFloat(string elementname)
        {
            string val = this.GetElementVal(elementname);
            float valf;
            // Uses the invariant culture and allows group separators, so "1,234.5" reads as
            // 1234.5; a missing or unparsable value yields -1, the same as a stored -1.
            if (float.TryParse(val, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out valf))
                return valf;
            else
                return -1;
        }

        public double GetElementValDouble(string elementname)
        {
            // Parses with the invariant culture, unlike the int and DateTime readers, which use
            // the current one.
            return double.Parse(this.GetElementVal(elementname), CultureInfo.InvariantCulture);
        }

        public DateTime GetElementValDateTime(string elementname)
        {
            return DateTime.Parse(this.GetElementVal(elementname));
        }

        /// <summary>
        /// Compares the text exactly, case included, with the enum's names and returns the value at
        /// the same index in GetValues; returns null when nothing matches.
        /// </summary>
        public Enum GetElementValEnum(Type enum_type, string element_name)
        {
            string whichOne = this.GetElementVal(element_name);
            for (int each = 0; each < Enum.GetNames(enum_type).GetLength(0); each++)
            {
                string test = Enum.GetNames(enum_type)[each];
                if (test == whichOne)
                {
                    return (Enum)Enum.GetValues(enum_type).GetValue(each);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the layout of IDSXmlTextWriter.SetElementValDictOfLists: one Value child per
        /// entry, with its key in the Key attribute and its list as ",,,"-separated text. Returns
        /// null, not an empty dictionary, when the child is absent; a repeated key keeps its last
        /// list.
        /// </summary>
        public SortedDictionary<string, List<string>> GetElementValDictOfLists(string elementName)
        {
            SortedDictionary<string, List<string>> retval = null;

            if (this.HasChild(elementName))
            {
                retval = new SortedDictionary<string, List<string>>();
                this.MoveToChild(elementName);

                XPathNodeIterator iter = this.Nav.Select("Value");

                while (iter.MoveNext())
                {
                    // Reading through a wrapper of the iterator's node leaves this object's own
                    // cursor where it is.
                    IDSXmlNav nav = new IDSXmlNav(iter.Current);
                    string key = nav.GetAttribute("Key");
                    List<string> val = nav.GetElementValList<string>(null);
                    retval[key] = val;
                }
                this.MoveToParent();
            }
            return retval;
        }

        public static Byte[] StringToUTF8ByteArray(string pXmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            Byte[] byteArray = encoding.GetBytes(pXmlString);
            return byteArray;
        }

        /// <summary>
        /// Example: ",,,3,,,7" splits to "3" and "7", because the empty piece before the first
        /// separator is dropped, giving {3, 7}. Empty text gives an empty array.
        /// </summary>
        public int[] GetElementValArrayInt(string element)
        {
            string val = this.GetElementVal(element);
            string[] strs = val.Split(new string[] { ",,," }, StringSplitOptions.RemoveEmptyEntries);

            int[] ret = new int[strs.GetLength(0)];
            for (int each = 0; each < ret.GetLength(0); each++)
            {
                ret[each] = int.Parse(strs[each]);
            }
            return ret;
        }

        public float[] GetElementValArrayFloat(string element)
        {
            string val = this.GetElementVal(element);
            string[] strs = val.Split(new string[] { ",,," }, StringSplitOptions.RemoveEmptyEntries);

            float[] ret = new float[strs.GetLength(0)];
            for (int each = 0; each < ret.GetLength(0); each++)
            {
                ret[each] = float.Parse(strs[each]);
            }
            return ret;
        }

        /// <summary>
        /// Converts each ",,,"-separated piece to T with Convert.ChangeType. For T of object, each
        /// piece carries the writer's "[Type:...]" suffix and is converted to the type it names.
        /// </summary>
        public T[] GetElementValArray<T>(string element)
        {
            string val = this.GetElementVal(element);
            string[] strs = val.Split(new string[]{",,,"},  StringSplitOptions.RemoveEmptyEntries);
            T[] ret = null;
            if (typeof(T) == typeof(object))
            {
                // For object, StringToType returns each piece unchanged as a string; the loop
                // below does the real conversion.
                T[] temp = Array.ConvertAll<string, T>(strs, delegate(string s)
                {
                    return IDSXmlNav.StringToType<T>(s);
                });

                ret = new T[temp.Length];

                // Example: "42[Type:System.Int32]" gives group 1 "42" and group 2 "System.Int32",
                // so the item becomes a boxed int 42; a piece without the suffix stays a string.
                System.Text.RegularExpressions.Regex ex = new System.Text.RegularExpressions.Regex("(.*)\\[Type:(.*)\\]");
                for (int i = 0; i < temp.Length; i++)
                {
                    object each = temp[i];
                    System.Text.RegularExpressions.Match match = ex.Match(each.ToString());
                    if (match.Success)
                    {
                        Type targetType = Type.GetType(match.Groups[2].Value);
                        ret[i] = (T)Convert.ChangeType(match.Groups[1].Value, targetType);
                    }
                    else
                    {
                        ret[i] = (T)each;
                    }
                }
            }
            else
                ret = Array.ConvertAll<string, T>(strs, delegate(string s)
                {
                    return IDSXmlNav.StringToType<T>(s);
                });
            return ret;
        }

        public List<T> GetElementValList<T>(string element)
        {
            T[] array = GetElementValArray<T>(element);
            List<T> ret = new List<T>();
            ret.AddRange(array);
            return ret;
        }

        public static T StringToType<T>(string s)
        {
            return (T)Convert.ChangeType(s, typeof(T));
        }

        public string GetAttribute(string val)
        {
            return this.Nav.GetAttribute(val, "");
        }

        public string GetValue()
        {
            return this.Nav.Value;
        }

        public List<string> GetAllElementValues(string elementName)
        {
            List<string> list = new List<string> { };
            // The XPath is evaluated relative to the cursor, so a bare name selects direct
            // children with that name, collected in document order.
            XPathNodeIterator iter = this.Nav.Select(elementName);
            while (iter.MoveNext())
            {
                IDSXmlNav nav = new IDSXmlNav(iter.Current);
                list.Add(nav.GetValue());
            }
            return list;
        }

        public List<string> GetAllElementValues(string parentElement, string elementName)
        {
            List<string> list = new List<string> { };
            // Takes from each node matching parentElement the text of its first child named
            // elementName, adding null where a node has none.
            XPathNodeIterator iter = this.Nav.Select(parentElement);
            while (iter.MoveNext())
            {
                IDSXmlNav nav = new IDSXmlNav(iter.Current);
                list.Add(nav.GetElementVal(elementName));
            }
            return list;
        }

        /// <summary>
        /// DeleteSelf leaves the cursor on the parent, so the position is unchanged after the
        /// deletion; throws when no such child exists.
        /// </summary>
        public void DeleteChild(string childName)
        {
            if (this.MoveToChild(childName))
            {
                this.Nav.DeleteSelf();
            }
            else
                throw new Exception("Can't find child " + childName);
        }

    }
}
