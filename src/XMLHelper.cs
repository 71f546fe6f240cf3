using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Reads a table from a TextAsset under Resources: one element per row, one attribute per column,
/// e.g. &lt;row id="spMele" max_level="3"/&gt;. The nodes it enumerates are the rows' first cells.
/// </summary>
public class XMLHelper
{
    List<Node> rows = new List<Node>();

    public XMLHelper() { }

    public XMLHelper(string path)
    {
        ReadXML(path, false);
    }

    /// <summary>
    /// Loads path ("XML/lab_items", no extension) and replaces the rows read before.
    /// </summary>
    public void ReadXML(string path, bool flag)
    {
        TextAsset asset = (TextAsset)Resources.Load(path, typeof(TextAsset));
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(asset.text);
        rows.Clear();
        foreach (XmlNode x in doc.DocumentElement.ChildNodes) {
            if (x.NodeType != XmlNodeType.Element) continue;
            Node row = new Node();
            row.root = row;
            row.name = x.Name;
            foreach (XmlAttribute a in x.Attributes) {
                Node cell = new Node();
                cell.root = row;
                cell.name = a.Name;
                cell.val = a.Value;
                row.cells.Add(cell);
            }
            rows.Add(row);
        }
    }

    /// <summary>
    /// The first row whose column name holds value, or null.
    /// </summary>
    public Node FindItemWithValues(string name, string value)
    {
        foreach (Node row in rows) {
            if (row.GetValue(name) == value) return row;
        }
        return null;
    }

    public int nodesCount {
        get { return rows.Count; }
    }

    /// <summary>
    /// The first cell of row index (its key, e.g. quest_id); its root is the row.
    /// </summary>
    public Node GetNode(int index)
    {
        return rows[index].cells[0];
    }
}
