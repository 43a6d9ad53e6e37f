using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using IDS;

namespace NodeContainer
{
  /// <summary>
  /// NodeDataClass
  /// ID:             integer ID, constant throughout time; max(ID)+1 is next valid ID
  /// name:           not necessarily unique but a human-readable identifier
  /// /// </summary>
  [Serializable]
  public class NodeDataClass
  {

    /// <summary>
    /// Shared by all instances; LoadState raises it above every loaded ID so new IDs don't collide
    /// with loaded ones.
    /// </summary>
    public static int nextID = 1; // static member for atomically ensuring unique id for each
    public int ID;  // the unique ID, which has to be positive

    private bool isTopOfSystem = false; // true if a system node which has upstream subsystem(s); ie scenario generator
    private int topOfSystemID = 0;

    /// <summary>
    /// MakeNewID() is essential for creating multiple Nodes; it holds the next
    /// number to be assigned as a Node ID.
    /// </summary>
    /// <returns></returns>
    public int MakeNewID() // always start a new Node with an atomic, unique ID
    {
      // Post-increment: returns the current value and then advances it, e.g. nextID 5 gives 5 and
      // leaves 6.
      return nextID++;
    }

    public bool IsTopOfSystem
    {
      get { return isTopOfSystem; }
      set { isTopOfSystem = value; }
    }


    public int TopOfSystemID
    {
      get { return topOfSystemID; }
      set { topOfSystemID = value; }
    }

    /// <summary>
    /// NodeDataClass has the underlying concretizations
    /// of the nodes name, value and IDs.
    /// Nodes could have different NodeData classes.
    /// </summary>
    /// 

    // for undo/redo
    public string name = "no name"; // may not be unique but human-readable
    public virtual void SetInitialPeriod(int startYear, int endYear) { }

    /// <summary>
    /// Copies through BinaryFormatter, so every field reached must be serializable;
    /// AfterDeserializing runs on the copy and empties its deleted list.
    /// </summary>
    public NodeDataClass DeepCopy()
    {
      MemoryStream stream = new MemoryStream();
      System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
      bf.Serialize(stream,this);
      stream.Position = 0;
      return (NodeDataClass) bf.Deserialize(stream);
    }

    public virtual bool Import(List<string> lineList)
    {
      string line = lineList[0];
      lineList.RemoveAt(0);
      // Skips the '=' and one more character, so "name = Pump" yields "Pump"; a line without '='
      // gives index 1.
      int i = line.IndexOf('=') + 2;
      name = line.Substring(i, line.Length - i);

      return true;
    }

    public virtual void SaveState(IDSXmlTextWriter writer)
    {
      writer.WriteStartElement("NodeDataClass");
      writer.SetElementVal("ID", ID);
      writer.SetElementVal("Name", name);
      writer.SetElementVal("IsTopOfSystem", IsTopOfSystem);
      writer.SetElementVal("TopOfSystemID", TopOfSystemID);

      // Written as a comma-separated list, e.g. IDs 3, 7 and 9 become "3,7,9"; an empty list
      // writes an empty string.
      string downstreamNodesAsString = "";
      if (downstreamNodes.Count > 0)
      {
        downstreamNodesAsString = downstreamNodes[0].ToString();
        for (int i = 1; i < downstreamNodes.Count; i++)
          downstreamNodesAsString += "," + downstreamNodes[i].ToString();
      }
      writer.SetElementVal("DownstreamNodes", downstreamNodesAsString);
      writer.WriteEndElement();      
    }

    public virtual bool LoadState(IDSXmlNav nav)
    {
      if (nav.MoveToChild("NodeDataClass"))
      {
        ID = nav.GetElementValInt("ID");
        name = nav.GetElementVal("Name");
        IsTopOfSystem = nav.GetElementValBool("IsTopOfSystem");
        TopOfSystemID = nav.GetElementValInt("TopOfSystemID");

        string val = nav.GetElementVal("DownstreamNodes");
        // An empty value leaves the list unchanged; a non-numeric entry makes int.Parse throw.
        // Entries are appended to any already in the list.
        if (!string.IsNullOrEmpty(val))
        {
          string[] vals = val.Split(',');
          foreach (string v in vals)
            downstreamNodes.Add(int.Parse(v));
        }

        nav.MoveToParent();
      }
      // Runs even when no NodeDataClass element was found, using the current ID.
      if (nextID <= ID) // careful, nextID is static, all Nodes have to be unique
        nextID = ID + 1;
      return true;
    }

    public List<int> downstreamNodes = new List<int>();
    /// <summary>
    /// Lets data serialized without this field still deserialize.
    /// </summary>
    [OptionalField]
    public List<int> deletedDownstreamNodes = new List<int>();

    public void DeleteConnection(int id)
    {
      // Only IDs present in the live list are moved, so a repeat delete adds no duplicate to the
      // deleted list.
      if (downstreamNodes.IndexOf(id) >= 0)
      {
        deletedDownstreamNodes.Add(id);
        downstreamNodes.Remove(id);
      }
    }
    /// <summary>
    /// Restores a connection only if it was removed by DeleteConnection since the last
    /// deserialization.
    /// </summary>
    public void UndeleteConnection(int id)
    {
      if (deletedDownstreamNodes.IndexOf(id) >= 0)
      {
        downstreamNodes.Add(id);
        deletedDownstreamNodes.Remove(id);
      }
    }

    [OnDeserialized]
    private void AfterDeserializing(StreamingContext sc) // fix up after undo/redo Deserialize
    {
      // A snapshot restored for undo or redo already reflects the state before deletions, so
      // keeping remembered deletions would reapply stale ones.
      deletedDownstreamNodes = new List<int>(); // needs to be cleared because deserialization undoes previous do
    }
    
  } // end of NodeDataClass class
} // end of NodeContainer namespace
