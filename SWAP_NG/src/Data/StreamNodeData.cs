/*
 * Holds serializable data for the program: an empty label node type, a table from integer crop
 * codes to crop names, and drawing settings for four kinds of lines (stream, demand, inflow,
 * returnflow). The crop table is filled either from a fixed list or, when still empty, by reading
 * a text list over HTTP line by line. The line settings get their defaults in the constructor and
 * can be reset one kind at a time. LoadState and SaveState read and write them as one
 * CustomizeData element with a child per field, so both methods must use the same element names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using NodeContainer;
using IDS;

namespace SWAP_NG.Data
{
    /// <summary>
    /// Adds no members of its own; all its data and behaviour come from NodeDataClass.
    /// </summary>
    [Serializable]
    public class LabelData : NodeDataClass
    {
        public LabelData()
        {
        }
    }
    
    [Serializable]
    public class ETT_Data
    {
        /// <summary>
        /// Several codes share a name, e.g. 101 and 401 both map to "Alfalfa".
        /// </summary>
        public Dictionary<int, string> cropMap = new Dictionary<int, string>();

        /// <summary>
        /// Assigns by key without clearing, so keys already in the map that are not in this list
        /// stay.
        /// </summary>
        public void LoadET_ToolboxCropCodes()
        {
            cropMap[101] = "Alfalfa";
            cropMap[102] = "Corn";
            cropMap[103] = "Pasture";
            cropMap[104] = "Wheat";
            cropMap[105] = "Oats";
            cropMap[106] = "Sorghum";
            cropMap[107] = "Sudan Grass";
            cropMap[108] = "Chili";
            cropMap[109] = "Vegetables";
            cropMap[110] = "Orchard";
            cropMap[111] = "Nursery Stock";
            cropMap[112] = "Vinyard";
            cropMap[312] = "Turf Grass";
            cropMap[401] = "Alfalfa";
            cropMap[402] = "Corn";
            cropMap[403] = "Pasture";
            cropMap[405] = "Oats";
            cropMap[409] = "Vegetables";
            cropMap[410] = "Orchard";
            cropMap[411] = "Nursery Stock";
            cropMap[413] = "Turf Grass";
        }

        /// <summary>
        /// Does nothing unless the map is empty, so it has no effect after either loader has filled
        /// the map.
        /// </summary>
        public void LoadET_ToolboxCropCodesRealTime()
        {
            if (cropMap.Count == 0)
            {
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create("http://www.usbr.gov/pmts/rivers/awards/Nm2/csu/classKEY.txt");
                System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();

                System.IO.Stream stream = response.GetResponseStream();
                System.IO.StreamReader reader = new System.IO.StreamReader(stream);

                // There is no start anchor, so a match can begin mid-line: "code 102 Corn" still
                // yields key 102 and name "Corn". The name runs to the end of the line.
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(
                    "(\\d+) (.+)$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                // ReadLine returns null at the end of the stream, which ends the loop. Lines that
                // do not match are skipped.
                string str = reader.ReadLine();
                while (str != null)
                {
                    System.Text.RegularExpressions.Match m = regex.Match(str);
                    if (m.Success)
                    {
                        // A digit run too large for an int makes int.Parse throw
                        // OverflowException, which ends the whole load.
                        int key = int.Parse(m.Groups[1].Value);
                        // Only codes below 150 are kept, so "102 Corn" is stored while "312 Turf
                        // Grass" is skipped. An earlier line with the same code is overwritten by
                        // a later one.
                        if (key < 150)
                        {
                            cropMap[key] = m.Groups[2].Value;
                        }
                    }
                    str = reader.ReadLine();
                }
                // Closing the reader also closes the response stream it wraps.
                reader.Close();
            }
        }

        /// <summary>
        /// Not marked Serializable, unlike the class it is nested in. Its only logic is ToString.
        /// </summary>
        public class ProgressData
        {
            public int nreaches;
            public int ireach;
            public string message;
            public string pathname;

            // What a ProgressDlg shows for it.
            public override string ToString() { return message; }
        }
    }

    [Serializable]
    public class Customize
    {
        /// <summary>
        /// Each of the four line kinds has a colour, width, dash style and curve flag, and each
        /// group is reset by its own Restore method.
        /// </summary>
        public Color streamColor;
        public float streamWidth;
        public System.Drawing.Drawing2D.DashStyle streamDash;
        public bool streamUseCurves;
        public Color demandColor;
        public float demandWidth;
        public System.Drawing.Drawing2D.DashStyle demandDash;
        public bool demandUseCurves;
        public Color inflowColor;
        public float inflowWidth;
        public System.Drawing.Drawing2D.DashStyle inflowDash;
        public bool inflowUseCurves;
        public Color returnflowColor;
        public float returnflowWidth;
        public System.Drawing.Drawing2D.DashStyle returnflowDash;
        public bool returnflowUseCurves;
        /// <summary>
        /// A new instance starts with solid, width-1, straight lines in black, green, DodgerBlue
        /// and violet.
        /// </summary>
        public Customize()
        {
            RestoreStreamDefaults();
            RestoreDemandDefaults();
            RestoreInflowDefaults();
            RestoreReturnflowDefaults();
        }
        public void RestoreStreamDefaults()
        {
            streamColor = Color.Black;
            streamWidth = 1;
            streamDash = System.Drawing.Drawing2D.DashStyle.Solid;
            streamUseCurves = false;
        }
        public void RestoreDemandDefaults()
        {
            demandColor = Color.Green;
            demandWidth = 1;
            demandDash = System.Drawing.Drawing2D.DashStyle.Solid;
            demandUseCurves = false;
        }
        public void RestoreInflowDefaults()
        {
            inflowColor = Color.DodgerBlue;
            inflowWidth = 1;
            inflowDash = System.Drawing.Drawing2D.DashStyle.Solid;
            inflowUseCurves = false;
        }
        public void RestoreReturnflowDefaults()
        {
            returnflowColor = Color.Violet;
            returnflowWidth = 1;
            returnflowDash = System.Drawing.Drawing2D.DashStyle.Solid;
            returnflowUseCurves = false;
        }
        /// <summary>
        /// Returns false and changes no field when the current node has no CustomizeData child.
        /// Colours are read as ARGB ints and dash styles as the enum's int value. MoveToParent puts
        /// the navigator back on the starting node so the caller can go on reading from there.
        /// </summary>
        internal bool LoadState(IDSXmlNav nav)
        {
            if (nav.MoveToChild("CustomizeData"))
            {
                streamColor = System.Drawing.Color.FromArgb(nav.GetElementValInt("StreamColor"));
                streamDash = (System.Drawing.Drawing2D.DashStyle)nav.GetElementValInt("StreamDashStyle");
                streamUseCurves = nav.GetElementValBool("StreamUseCurves");
                streamWidth = nav.GetElementValFloat("StreamWidth");
                demandColor = System.Drawing.Color.FromArgb(nav.GetElementValInt("DemandColor"));
                demandDash = (System.Drawing.Drawing2D.DashStyle)nav.GetElementValInt("DemandDashStyle");
                demandUseCurves = nav.GetElementValBool("DemandUseCurves");
                demandWidth = nav.GetElementValFloat("DemandWidth");
                inflowColor = System.Drawing.Color.FromArgb(nav.GetElementValInt("InflowColor"));
                inflowDash = (System.Drawing.Drawing2D.DashStyle)nav.GetElementValInt("InflowDashStyle");
                inflowUseCurves = nav.GetElementValBool("InflowUseCurves");
                inflowWidth = nav.GetElementValFloat("InflowWidth");
                returnflowColor = System.Drawing.Color.FromArgb(nav.GetElementValInt("ReturnflowColor"));
                returnflowDash = (System.Drawing.Drawing2D.DashStyle)nav.GetElementValInt("ReturnflowDashStyle");
                returnflowUseCurves = nav.GetElementValBool("ReturnflowUseCurves");
                returnflowWidth = nav.GetElementValFloat("ReturnflowWidth");
                nav.MoveToParent();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Colours are written as ARGB ints. After a save and load, Color.Black comes back as an
        /// unnamed colour with the same ARGB, which Color.Equals treats as different from
        /// Color.Black.
        /// </summary>
        internal void SaveState(IDSXmlTextWriter writer)
        {
            writer.WriteStartElement("CustomizeData");
            writer.SetElementVal("StreamColor", streamColor.ToArgb());
            writer.SetElementVal("StreamDashStyle", (int)streamDash);
            writer.SetElementVal("StreamUseCurves", streamUseCurves);
            writer.SetElementVal("StreamWidth", streamWidth);

            writer.SetElementVal("DemandColor", demandColor.ToArgb());
            writer.SetElementVal("DemandDashStyle", (int)demandDash);
            writer.SetElementVal("DemandUseCurves", demandUseCurves);
            writer.SetElementVal("DemandWidth", demandWidth);

            writer.SetElementVal("InflowColor", inflowColor.ToArgb());
            writer.SetElementVal("InflowDashStyle", (int)inflowDash);
            writer.SetElementVal("InflowUseCurves", inflowUseCurves);
            writer.SetElementVal("InflowWidth", inflowWidth);

            writer.SetElementVal("ReturnflowColor", returnflowColor.ToArgb());
            writer.SetElementVal("ReturnflowDashStyle", (int)returnflowDash);
            writer.SetElementVal("ReturnflowUseCurves", returnflowUseCurves);
            writer.SetElementVal("ReturnflowWidth", returnflowWidth);

            // Closes the CustomizeData element opened at the start of this method.
            writer.WriteEndElement();
        }
    }
}
