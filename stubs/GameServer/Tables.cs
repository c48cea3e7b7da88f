// Stand-in for the game's server: reads the client's data tables (Resources/DBConfig/<table>.xml)
// where a reply needs a value from them (costs, times, limits, next ids).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace GameServer
{
    /// <summary>One table: rows in file order, keyed by the first attribute (as UnityXml does).</summary>
    public class Table
    {
        public readonly string Name;
        public readonly List<long> Keys = new List<long>();
        private readonly Dictionary<long, Dictionary<string, string>> m_Rows = new Dictionary<long, Dictionary<string, string>>();
        private readonly Dictionary<long, List<string>> m_Ordered = new Dictionary<long, List<string>>();

        public Table(string name)
        {
            Name = name;
        }

        public bool Loaded { get { return Keys.Count > 0; } }

        public void Add(long key, Dictionary<string, string> row, List<string> ordered)
        {
            if (!m_Rows.ContainsKey(key))
            {
                Keys.Add(key);
            }
            m_Rows[key] = row;
            m_Ordered[key] = ordered;
        }

        /// <summary>The value of the i-th attribute of a row (BuildQuantity is read by index).</summary>
        public int ByIndex(long key, int i)
        {
            List<string> row;
            int v;
            if (m_Ordered.TryGetValue(key, out row) && i >= 0 && i < row.Count && int.TryParse(row[i], out v))
            {
                return v;
            }
            return 0;
        }

        public string Str(long key, string column)
        {
            Dictionary<string, string> row;
            string s;
            if (m_Rows.TryGetValue(key, out row) && row.TryGetValue(column, out s))
            {
                return s;
            }
            return string.Empty;
        }

        public bool Has(long key)
        {
            return m_Rows.ContainsKey(key);
        }

        public int Int(long key, string column)
        {
            return (int)Long(key, column);
        }

        public long Long(long key, string column)
        {
            Dictionary<string, string> row;
            string s;
            long v;
            if (m_Rows.TryGetValue(key, out row) && row.TryGetValue(column, out s) && long.TryParse(s, out v))
            {
                return v;
            }
            return 0;
        }
    }

    public class Tables
    {
        private readonly string m_Dir;
        private readonly Dictionary<string, Table> m_Cache = new Dictionary<string, Table>();

        public Tables(string dir)
        {
            m_Dir = dir;
        }

        public string Dir { get { return m_Dir; } }

        /// <summary>The table, or an empty one when the file is absent or does not parse.</summary>
        public Table Get(string name)
        {
            lock (m_Cache)
            {
                Table t;
                if (m_Cache.TryGetValue(name, out t))
                {
                    return t;
                }
                t = new Table(name);
                m_Cache[name] = t;
                if (m_Dir == null)
                {
                    return t;
                }
                string path = Path.Combine(m_Dir, name.Replace('/', Path.DirectorySeparatorChar) + ".xml");
                if (!File.Exists(path))
                {
                    return t;
                }
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(File.ReadAllText(path).Trim());
                    string root = Path.GetFileName(name) + "Root";
                    XmlNode rootNode = doc.SelectSingleNode(root);
                    if (rootNode == null)
                    {
                        return t;
                    }
                    foreach (XmlNode n in rootNode.ChildNodes)
                    {
                        XmlElement e = n as XmlElement;
                        if (e == null || e.Attributes.Count == 0)
                        {
                            continue;
                        }
                        long key;
                        if (!long.TryParse(e.Attributes[0].Value, out key))
                        {
                            continue;
                        }
                        Dictionary<string, string> row = new Dictionary<string, string>();
                        List<string> ordered = new List<string>();
                        foreach (XmlAttribute a in e.Attributes)
                        {
                            row[a.Name] = a.Value;
                            ordered.Add(a.Value);
                        }
                        t.Add(key, row, ordered);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("[data] " + name + ": " + ex.Message);
                }
                return t;
            }
        }

        /// <summary>Resources/DBConfig found upwards from the working directory or the program.</summary>
        public static string FindDir()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                DirectoryInfo d = new DirectoryInfo(start);
                while (d != null)
                {
                    string p = Path.Combine(d.FullName, "Resources", "DBConfig");
                    if (Directory.Exists(p))
                    {
                        return p;
                    }
                    d = d.Parent;
                }
            }
            return null;
        }
    }
}
