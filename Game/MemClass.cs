/*
 * Packs values into a byte array and reads them back in order, using one cursor, m_BufPos, for
 * both writing and reading. The append overloads write at the cursor and grow the buffer through
 * CheckBuf, while the get methods read at the cursor and throw or clamp when too few bytes remain.
 * Structs and numbers are copied in their native marshalled layout, and strings carry a 4-byte
 * length prefix. Because one cursor serves both directions, data just appended must be wrapped in
 * a new instance or rewound with BackPos before it is read.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using System.Text;
using System;

#region data struct
public class MemClass
{
	#region field

	private byte[] m_Buf = null;
	public int m_BufPos = 0;

	private static int BUF_SIZE = 1024;

	#endregion

	#region construct
	public MemClass() 
	{
		m_BufPos = 0;
		m_Buf = new byte[BUF_SIZE];
	}

	/// <summary>
	/// Wraps the given array itself, so later writes change the caller's array, and reads may run
	/// to its full length.
	/// </summary>
	public MemClass(byte[] bytes)
	{
		m_BufPos = 0;
		m_Buf = bytes;
	}
	
	/// <summary>
	/// Copies only the first sz bytes, so reads stop at sz.
	/// </summary>
	public MemClass(byte[] bytes, int sz)
	{
		m_BufPos = 0;
		m_Buf = new byte[sz];	
		Array.Copy(bytes, 0, m_Buf, 0, sz);
	}

	/// <summary>
	/// Grows in whole BUF_SIZE steps. For example, with length 1024, cursor 1000 and 2000 more
	/// bytes: (3000-1024)/1024+1 = 2, so the new length is 3072.
	/// </summary>
	private void CheckBuf(int addSize)
	{
		if(m_BufPos + addSize > m_Buf.Length)
		{
			int multiple = (m_BufPos + addSize - m_Buf.Length) / BUF_SIZE + 1;
			byte[] bufTmp = new byte[m_Buf.Length + BUF_SIZE * multiple];
			Array.Copy(m_Buf, bufTmp, m_Buf.Length);	
			m_Buf = bufTmp;
		}
	}

	~MemClass()
	{
	}
	#endregion
	
	#region function
	/// <summary>add struct data after bytes</summary>
	public void append(object obj)
	{
		int sz = Marshal.SizeOf(obj);
		CheckBuf(sz);
		IntPtr buf = Marshal.AllocHGlobal(sz);
		Marshal.StructureToPtr(obj, buf, false);
		Marshal.Copy(buf, m_Buf, m_BufPos, sz);
		Marshal.FreeHGlobal(buf);
		m_BufPos = m_BufPos + sz;
	}
	/// <summary>add bytes array data after bytes</summary>
	public void append(byte[] bytes)
	{
		this.append(bytes, 0, bytes.Length);
	}
	/// <summary>add bytes array data at beginPos with size</summary>
	public void append(byte[] bytes, int beginPos, int size)
	{
		CheckBuf(size);
		// Growth uses the requested size, but the copy is cut to what the source holds past
		// beginPos.
		if(size > bytes.Length-beginPos)
		{
			size = bytes.Length - beginPos;
		}
		Array.Copy(bytes, beginPos, m_Buf, m_BufPos, size);
		m_BufPos = m_BufPos + size;
	}
	/// <summary>add string data after bytes</summary>
	public void append(String str)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(str);
		// The length prefix is a 4-byte int, written before the text. An empty string writes the
		// prefix 0 alone.
		append(bytes.Length);
		if(bytes != null && bytes.Length > 0)
		{
			// Ensures room for the text plus one byte, though the cursor moves only by the text
			// length.
			CheckBuf(bytes.Length + 1);
			Array.Copy(bytes, 0, m_Buf, m_BufPos, bytes.Length);	
			m_BufPos = m_BufPos + bytes.Length;
		}
	}
	
	/// <summary>mode bytes array data</summary>
	public byte[] getBytes()
	{
		byte[] bytes = new byte[m_BufPos];
		Array.Copy(m_Buf, bytes, bytes.Length);
		return bytes;
	}

	/// <summary>mode ushort data</summary>
	public ushort getUShort()
	{
		ushort s = 0;
		s = (ushort)getObject(s.GetType());
		return s;
	}
	/// <summary>mode int data</summary>
	public int getInt()
	{
		int i = 0;
		i = (int)getObject(i.GetType());
		return i;
	}

	public long getLong()
	{
		long result = 0;
		result = (long)getObject(result.GetType());
		return result;
	}
	/// <summary>mode float data</summary>
	public float getFloat()
	{
		float f = 0.0f;
		f = (float)getObject(f.GetType());
		return f;
	}
	/// <summary>mode int64 data</summary>
	public Int64 getInt64()
	{
		Int64 i = 0;
		i = (Int64)getObject(i.GetType());
		return i;
	}
   /// <summary>mode string data</summary>
	public String getString()
	{
		int count = this.getInt();
		// The length prefix has already been consumed when this throws.
		if(count < 0 || !isEnoughRead(count))
		{
			throw new ArgumentOutOfRangeException("count");
		}
		string str = Encoding.UTF8.GetString(m_Buf, m_BufPos, count);
		m_BufPos = m_BufPos + count;
		return str;
	}

	/// <summary>mode bytes array data</summary>
	public byte[] getBinary()
	{
		// Reads to the end of the whole array, which can include unwritten bytes beyond the last
		// append.
		return getBinary(m_Buf.Length - m_BufPos);
	}
	
	/// <summary>mode bytes array data</summary>
	public byte[] getBinary(int size)
	{
		if(!isEnoughRead(size))
		{
			size = m_Buf.Length - m_BufPos;
		}
		byte[] bytes = new byte[size];
		Array.Copy(m_Buf, m_BufPos, bytes, 0, size);
		m_BufPos += size;
		return bytes;
	}

	/// <summary>mode struct data</summary>
	public object getObject(Type type)
	{
		int size = Marshal.SizeOf(type);
		if(!isEnoughRead(size))
		{
			throw new ArgumentOutOfRangeException("type");
		}
		IntPtr buf = Marshal.AllocHGlobal(size);
		try
		{
			Marshal.Copy(m_Buf, m_BufPos, buf, size);
			// The cursor moves before conversion, so a failing PtrToStructure still leaves it
			// advanced.
			m_BufPos	+= size;
			return Marshal.PtrToStructure(buf, type);
		}
		finally
		{
			Marshal.FreeHGlobal(buf);
		}
	}
	
	public bool isEnoughRead(int sz)
	{
		// Measures against the array length, not against how much was written.
		return (sz <= m_Buf.Length - m_BufPos);
	}

	/// <summary>back [sz bytes] pos, return m_BufPos</summary>
	public int BackPos(int sz)
	{
		m_BufPos -= sz;
		if(m_BufPos < 0)
		{
			m_BufPos = 0;
		}
		return m_BufPos;
	}
	#endregion
}
#endregion
