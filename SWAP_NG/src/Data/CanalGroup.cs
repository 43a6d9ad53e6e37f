/*
 * Maps each canal group name to its list of canal names and persists the map as XML. SaveState
 * writes a Canal_Groupings element holding one Canal_Group per entry, and LoadState reads that
 * same layout back into the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using IDS;

namespace SWAP_NG.Data
{
    public class CanalGroup : Dictionary<string, List<string>> {
       
        internal void LoadState(IDSXmlNav nav) {
            if (nav.MoveToChild("Canal_Groupings")) {
                XPathNodeIterator i = nav.Nav.Select("Canal_Group");
                while (i.MoveNext()) {
                    IDSXmlNav nav1 = new IDSXmlNav(i.Current);
                    string groupName = nav1.GetElementVal("Name");
                    List<string> canalList = nav1.GetElementValList<string>("Canals");                    
                    // Assigning by key means a repeated group name keeps the last list read.
                    // Entries already in the dictionary stay unless a loaded name overwrites them.
                    this[groupName] = canalList;
                }                 
                // Restores the navigator position, and only runs when the child was found.
                nav.MoveToParent();
            }
        }

        internal void SaveState(IDSXmlTextWriter writer) {
            writer.WriteStartElement("Canal_Groupings");
            // LoadState does not read Count back; it walks the Canal_Group elements instead.
            writer.SetElementVal("Count", Keys.Count);
            foreach (string groupName in this.Keys) {
                writer.WriteStartElement("Canal_Group");
                writer.SetElementVal("Name", groupName);
                writer.SetElementValList<string>("Canals", this[groupName]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
