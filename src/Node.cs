using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Node
{
    public Node root;
    public string name;
    public string val;
    public string GetValue(string name) { return default; }
}
