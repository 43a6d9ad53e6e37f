/*
 * Declares what a node network supplies: hit-testing nodes and links, building them from XML,
 * connecting, deleting and undeleting nodes, drawing, scrolling, and saving or loading single
 * nodes and links.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IDS;

namespace NodeContainer
{
  public interface INodeContainerParent
  {
    // NL
    Node GetNode(int x, int y, Size size);
    Link GetLink(int x, int y);
    Link MakeLink(IDSXmlNav nav);
    Node MakeNode(IDSXmlNav nav);
    List<Node> NodeList { get; }
    List<Node> DeletedNodeList { get; }
    LinkManager LM { get; }
    /// <summary>
    /// Both nodes are passed by ref, so an implementation can reassign the caller's variables, for
    /// example swapping them into upstream order.
    /// </summary>
    void GetUpstreamOrderOfNodes(ref Node fromNode, ref Node toNode);
    bool ConnectNodes(Node fromNode, Node toNode);
    bool DisconnectNodes(Node upNode, Node downNode);
    bool DeleteNode(Node n);
    /// <summary>
    /// These three queries take the downstream node first, the reverse of ConnectNodes and
    /// DisconnectNodes.
    /// </summary>
    Pen GetPen(Node downNode, Node upNode); 
    float GetPenThickness(Node downNode, Node upNode);
    bool GetUseCurvesForLink(Node downNode, Node upNode);
    Cursor GetCursor();
    object Project { get; }
    void Draw(Graphics g);
    void ScrollTo(Point zoomPosition);
    Point GetScrollPosition();
    void ResetMode();
    string GetToolTipText(object selObject);
    void SetDirty();
    bool UndeleteNode(Node n);
    void SaveStateForNode(IDS.IDSXmlTextWriter tw, Node selNode);
    Node LoadStateForNode(IDS.IDSXmlNav nav);
    void SaveStateForLink(IDS.IDSXmlTextWriter tw, Link link);
    Link LoadStateForLink(IDS.IDSXmlNav nav);
    string StatusText { get; set; }

  }
} // end of NodeContainer namespace
