using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class XMLHelper
{
    public XMLHelper() { }
    public XMLHelper(string path) { }
    public void ReadXML(string path, bool flag) { }  // flag is always false at every call site
    public Node FindItemWithValues(string name, string value) { return default; }
    public int nodesCount;
    public Node GetNode(int index) { return default; }
}
