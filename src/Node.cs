using System.Collections.Generic;

/// <summary>
/// A table row (root is itself) or one of its cells (name is the column, val its text, root the row).
/// </summary>
public class Node
{
    public Node root;
    public string name;
    public string val;
    public List<Node> cells = new List<Node>();

    /// <summary>
    /// The row's text in column name: "" for an empty column, null for a column the row lacks.
    /// </summary>
    public string GetValue(string name)
    {
        foreach (Node cell in root.cells) {
            if (cell.name == name) return cell.val;
        }
        return null;
    }
}
