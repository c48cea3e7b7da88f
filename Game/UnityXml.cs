/*
 * Loads an XML text asset from Unity's Resources, indexes its rows by a numeric key and reads
 * typed attribute values from them. Load reads and parses the asset, then InitUnityXml wraps each
 * child of the root element in a UnityXmlNote stored under its first attribute parsed as a long.
 * Get and GetXmlMap hand out those wrappers, whose getters read one attribute by name or position.
 * Failures are caught and printed with Console.WriteLine rather than thrown: loading failures
 * clear the object, and getters return an empty string, zero or false.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

public class UnityXml
{
    private XmlDocument m_XmlDoc;
    private Dictionary<long, UnityXmlNote> m_XmlMap;
    private string m_XmlName = string.Empty;

    public UnityXml()
    { }

    /// <summary>
    /// Joins sPath and strPath with no separator, so "Data/" plus "BuildData" loads the Resources
    /// path "Data/BuildData". Returns this in every case, so failure shows only as a null map.
    /// </summary>
    public UnityXml Load(string sPath, string strPath)
    {
        try
        {
            #region unity3d
            string _sFullPath = sPath + strPath;
            m_XmlName = strPath;
            // Resources.Load returns null for a missing asset; the cast lets null through, reading
            // .text throws, and the catch clears the object.
            TextAsset _textasset = (TextAsset)Resources.Load(_sFullPath);

            m_XmlDoc = new XmlDocument();
            m_XmlDoc.XmlResolver = null;
            m_XmlDoc.LoadXml(_textasset.text.ToString().Trim());

            m_XmlMap = new Dictionary<long, UnityXmlNote>();
            InitUnityXml();
            return this;
            #endregion
        }
        catch (Exception _e)
        {
            Clear();
            Console.WriteLine(_e.ToString());
            return this;
        }
    }
    public void Clear()
    {
        m_XmlDoc = null;
        m_XmlMap = null;
        m_XmlName = string.Empty;
    }

    public void InitUnityXml()
    {
        try
        {
            // Only the root's direct children become rows; with strPath "BuildData" the root must
            // be BuildDataRoot. A missing root makes SelectSingleNode return null, and reading
            // ChildNodes throws.
            XmlNodeList _xmlnodeList = m_XmlDoc.SelectSingleNode(m_XmlName + "Root").ChildNodes;
            foreach (XmlNode _xmlnode in _xmlnodeList)
            {
                // The cast needs every child to be an element; a comment between rows throws
                // InvalidCastException and clears everything loaded so far.
                XmlElement _element = (XmlElement)_xmlnode;
                // The first attribute in document order is the key, whatever its name; the indexer
                // is used rather than Add, so a repeated key overwrites the earlier row instead of
                // throwing.
                m_XmlMap[long.Parse(_element.Attributes[0].Value)] = new UnityXmlNote(_element);
            }
        }
        catch (Exception _e)
        {
            Clear();
            Console.WriteLine(_e.ToString());
        }
    }

    public UnityXmlNote Get(long id)
    {
        try
        {
            UnityXmlNote StrResult = null;
            if (m_XmlMap.TryGetValue(id, out StrResult) == false)
            {
                return null;
            }
            return StrResult;
        }
        catch (Exception _e)
        {
            Console.WriteLine(_e.ToString());
            return null;
        }
    }

    public int GetCount()
    {
        try
        {
            return m_XmlMap.Count;
        }
        catch (Exception _e)
        {
            Console.WriteLine(_e.ToString());
            return 0;
        }
    }

    public Dictionary<long, UnityXmlNote> GetXmlMap()
    {
        return m_XmlMap;
    }
}

public class UnityXmlNote
{
    private XmlElement m_Element;

    public UnityXmlNote(XmlElement e)
    {
        m_Element = e;
    }

    public string GetString(string strAttribute)
    {
        try
        {
            return m_Element.GetAttribute(strAttribute);
        }
        catch (Exception _e)
        {
            Console.WriteLine(_e.ToString());
            return string.Empty;
        }
    }

    public int GetInt(string strAttribute)
    {
        try
        {
            // A missing attribute gives an empty string, which int.Parse rejects, so absent,
            // malformed and stored-zero values all return 0.
            return int.Parse(m_Element.GetAttribute(strAttribute));
        }
        catch (Exception _e)
        {
            Console.WriteLine(_e.ToString());
            return 0;
        }
    }

    public float GetFloat(string strAttribute)
    {
        try
        {
            return float.Parse(m_Element.GetAttribute(strAttribute));
        }
        catch (Exception _e)
        {
            Console.WriteLine(_e.ToString());
            return 0.0f;
        }
    }

    public double GetDouble(string strAttribute)
    {
        try
        {
            return double.Parse(m_Element.GetAttribute(strAttribute));
        }
        catch (Exception _e)
        {
            Console.WriteLine(_e.ToString());
            return 0.0;
        }
    }

    public long GetLong(string strAttribute)
    {
        try
        {
            return long.Parse(m_Element.GetAttribute(strAttribute));
        }
        catch (Exception _e)
        {
            Console.WriteLine(_e.ToString());
            return 0;
        }
    }

    public bool GetBool(string strAttribute)
    {
        try
        {
            return bool.Parse(m_Element.GetAttribute(strAttribute));
        }
        catch (Exception _e)
        {
            Console.WriteLine(_e.ToString());
            return false;
        }
    }

    /// <summary>
    /// Reads by attribute position in document order; an index past the last attribute throws
    /// inside the try, and the method returns 0.
    /// </summary>
    public int GetValueByIndex(int index)
    {
        try
        {
            return int.Parse(m_Element.Attributes[index].Value);
        }
        catch (Exception _e)
        {
            Console.WriteLine(_e.ToString());
            return 0;
        }
    }
}
