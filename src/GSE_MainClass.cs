/*
 * Serializable data containers: the main class holds four lists of named entries, and each entry
 * carries two integer lists.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class GSE_MainClass
{
    public List<GSE_SubClass> InGamePlane = new List<GSE_SubClass>();
    public List<GSE_SubClass> InGameObject = new List<GSE_SubClass>();
    public List<GSE_SubClass> InGamePlayer = new List<GSE_SubClass>();
    public List<GSE_SubClass> InGameMissionObject = new List<GSE_SubClass>();
}

[Serializable]
public class GSE_SubClass
{
    public string Name;
    public List<int> Transform = new List<int>();
    public List<int> Option = new List<int>();
}
