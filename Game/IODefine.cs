/*
 * Shared socket definitions: marker and code values, a packed 6-byte header, wrappers pairing a
 * header or message id with a body, and three connection-state numbers.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class IODefine
{   
	public static int BUF_SIZE = 81920;
	
	public static ushort HEAD_MARK = 0xaa55;
	public static ushort HEAD_CODE1 = 0xbbcc;
	public static ushort HEAD_CODE2 = 0x88aa;

	/// <summary>
	/// Pack = 1 puts the three ushorts at offsets 0, 2 and 4 with no padding between them.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,Pack = 1)]
	[Serializable]
	public struct HeadData
	{
		public ushort mark;
		public ushort code;
		public ushort length;
	}

	public class SocketData
	{
		public HeadData head = new HeadData ();
		public byte[] body;
	}

	public class BodyData
	{
		public int nMsgID;
		public System.Object body;
	}

	public struct SocketState
	{
		public static int SocketState_Connecting = 1;
		public static int SocketState_Connected = 2;
		public static int SocketState_Close = 3;
	}
}
