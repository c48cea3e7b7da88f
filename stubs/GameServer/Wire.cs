// Stand-in for the game's server: its side of the client's wire format (UnitySocket frame,
// MemClass field codec, ProtocolManager field order of the Protocol structs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace GameServer
{
    /// <summary>
    /// Frame: u16 mark 0xAA55, u16 code (len ^ 0xBBCC) &amp; 0x88AA, u16 len, then len body bytes;
    /// the body starts with the int32 message id. Everything little-endian.
    /// </summary>
    public static class Wire
    {
        public const int HeadSize = 6;
        public const ushort Mark = 0xAA55;

        public static ushort Code(int len)
        {
            return (ushort)((len ^ 0xBBCC) & 0x88AA);
        }

        /// <summary>Header and body in one array, so a frame goes out with one send.</summary>
        public static byte[] Frame(byte[] body)
        {
            if (body.Length < 4 || body.Length > ushort.MaxValue)
            {
                throw new ArgumentException("body length " + body.Length);
            }
            byte[] b = new byte[HeadSize + body.Length];
            b[0] = (byte)(Mark & 0xFF);
            b[1] = (byte)(Mark >> 8);
            ushort code = Code(body.Length);
            b[2] = (byte)(code & 0xFF);
            b[3] = (byte)(code >> 8);
            b[4] = (byte)(body.Length & 0xFF);
            b[5] = (byte)(body.Length >> 8);
            Array.Copy(body, 0, b, HeadSize, body.Length);
            return b;
        }

        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Instance fields in declaration order, the order the client's codec uses.</summary>
        public static FieldInfo[] Fields(Type t)
        {
            lock (s_Fields)
            {
                FieldInfo[] f;
                if (!s_Fields.TryGetValue(t, out f))
                {
                    f = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .OrderBy(x => x.MetadataToken).ToArray();
                    s_Fields[t] = f;
                }
                return f;
            }
        }

        /// <summary>
        /// Body of a message the client decodes: the id, then every field of the struct except
        /// nMsgID, in declaration order (ints 4 bytes, longs 8, strings count + UTF-8, sBuffer
        /// length + bytes).
        /// </summary>
        public static byte[] Encode(int msgId, object msg)
        {
            Writer w = new Writer();
            w.Int(msgId);
            foreach (FieldInfo f in Fields(msg.GetType()))
            {
                if (f.Name == "nMsgID")
                {
                    continue;
                }
                object v = f.GetValue(msg);
                if (f.FieldType == typeof(int))
                {
                    w.Int((int)v);
                }
                else if (f.FieldType == typeof(long))
                {
                    w.Long((long)v);
                }
                else if (f.FieldType == typeof(string))
                {
                    w.Str((string)v);
                }
                else if (f.FieldType == typeof(Protocol.sBuffer))
                {
                    w.Blob(((Protocol.sBuffer)v).szBuffer);
                }
                else
                {
                    throw new NotSupportedException(msg.GetType().Name + "." + f.Name);
                }
            }
            return w.ToArray();
        }

        /// <summary>
        /// Reads a request body (after the id) into a new struct of type t, in the order the
        /// client's encoder appends the fields. A string the client left out because it was empty
        /// (MemClass writes nothing for "") reads as "" when the body has ended.
        /// </summary>
        public static object Decode(Type t, int msgId, byte[] rest)
        {
            object o = Activator.CreateInstance(t);
            Reader r = new Reader(rest);
            foreach (FieldInfo f in Fields(t))
            {
                if (f.Name == "nMsgID")
                {
                    f.SetValue(o, msgId);
                }
                else if (f.FieldType == typeof(int))
                {
                    f.SetValue(o, r.Int());
                }
                else if (f.FieldType == typeof(long))
                {
                    f.SetValue(o, r.Long());
                }
                else if (f.FieldType == typeof(string))
                {
                    f.SetValue(o, r.Str());
                }
                else if (f.FieldType == typeof(Protocol.sBuffer))
                {
                    Protocol.sBuffer b = new Protocol.sBuffer();
                    b.szBuffer = r.Blob();
                    b.nLength = b.szBuffer.Length;
                    f.SetValue(o, b);
                }
                else
                {
                    throw new NotSupportedException(t.Name + "." + f.Name);
                }
            }
            return o;
        }

        public static Protocol.sBuffer Buf(byte[] b)
        {
            Protocol.sBuffer s = new Protocol.sBuffer();
            s.szBuffer = b ?? new byte[0];
            s.nLength = s.szBuffer.Length;
            return s;
        }

        private static readonly Dictionary<string, Type> s_SynTypes = new Dictionary<string, Type>();

        /// <summary>A record type of the client's synData namespace, by name.</summary>
        public static Type SynType(string name)
        {
            lock (s_SynTypes)
            {
                Type t;
                if (!s_SynTypes.TryGetValue(name, out t))
                {
                    t = typeof(Wire).Assembly.GetType("synData." + name, true);
                    s_SynTypes[name] = t;
                }
                return t;
            }
        }

        /// <summary>
        /// A boxed synData record with the named fields set (values converted to the field types),
        /// so its bytes come from the client's own declaration through Marshal.
        /// </summary>
        public static object Rec(string name, params object[] nameValues)
        {
            Type t = SynType(name);
            object o = Activator.CreateInstance(t);
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                FieldInfo f = t.GetField((string)nameValues[i]);
                if (f == null)
                {
                    throw new MissingFieldException(name, (string)nameValues[i]);
                }
                object v = nameValues[i + 1];
                if (v != null && v.GetType() != f.FieldType)
                {
                    v = Convert.ChangeType(v, f.FieldType);
                }
                f.SetValue(o, v);
            }
            return o;
        }

        public static int SizeOf(string synName)
        {
            return Marshal.SizeOf(SynType(synName));
        }
    }

    /// <summary>Little-endian field writer over the client's MemClass.</summary>
    public class Writer
    {
        private readonly MemClass m_Mem = new MemClass();

        public int Length { get { return m_Mem.m_BufPos; } }

        public Writer Int(int v)
        {
            m_Mem.append(v);
            return this;
        }

        public Writer Long(long v)
        {
            m_Mem.append(v);
            return this;
        }

        /// <summary>Count then UTF-8 bytes, by the client's MemClass.append(string); null is empty.</summary>
        public Writer Str(string s)
        {
            m_Mem.append(s ?? string.Empty);
            return this;
        }

        public Writer Raw(byte[] b)
        {
            if (b != null && b.Length > 0)
            {
                m_Mem.append(b);
            }
            return this;
        }

        /// <summary>An sBuffer: int32 length, then the bytes.</summary>
        public Writer Blob(byte[] b)
        {
            b = b ?? new byte[0];
            Int(b.Length);
            return Raw(b);
        }

        /// <summary>A record struct, laid out by Marshal as the client reads it with getObject.</summary>
        public Writer Rec(object record)
        {
            m_Mem.append(record);
            return this;
        }

        /// <summary>
        /// Zero bytes so that the last record of a "read while at least SizeOf(struct) bytes
        /// remain" loop is still read (its strings make it shorter than the marshalled size),
        /// while the padding alone stays below that size.
        /// </summary>
        public Writer PadLast(int lastRecordStart, int guardSize)
        {
            int last = Length - lastRecordStart;
            if (last < guardSize)
            {
                Raw(new byte[guardSize - last]);
            }
            return this;
        }

        public byte[] ToArray()
        {
            return m_Mem.getBytes();
        }
    }

    /// <summary>Field reader over the client's MemClass.</summary>
    public class Reader
    {
        private readonly MemClass m_Mem;

        public Reader(byte[] b)
        {
            m_Mem = new MemClass(b ?? new byte[0]);
        }

        public bool Has(int n)
        {
            return m_Mem.isEnoughRead(n);
        }

        public int Int()
        {
            return m_Mem.getInt();
        }

        public long Long()
        {
            return m_Mem.getInt64();
        }

        public string Str()
        {
            if (!m_Mem.isEnoughRead(4))
            {
                return string.Empty;
            }
            return m_Mem.getString();
        }

        public byte[] Blob()
        {
            int n = m_Mem.getInt();
            if (n < 0)
            {
                throw new ArgumentOutOfRangeException("blob length " + n);
            }
            return m_Mem.getBinary(n);
        }
    }
}
