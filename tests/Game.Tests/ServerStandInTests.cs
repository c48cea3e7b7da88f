/*
 * Checks the game server's socket handling without the client's scene: Frame packs requests, and
 * Read unpacks replies and checks each header before reading the body through ReadExactly. A frame
 * is a 6-byte header of three 16-bit fields (mark, check code and body length), then the body,
 * whose first four bytes are the message id. Each test starts its own server, connects through
 * Connect and stops the server in finally. The first test sends frames split across writes and
 * frames joined in one write; the second asserts the exact order of reply ids after a login.
 */
extern alias gs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;
using Server = gs::GameServer.Server;

// The server stand-in's own parts that no job shows: its frame reading and the order of the
// pushes after a login. Requests are encoded with the client's own ProtocolManager and PackBuild.
public class ServerStandInTests
{
    /// <summary>
    /// Encodes pack under the given id with the client's ProtocolManager, failing the test if
    /// encoding is refused, then adds the header. The check code is the length XORed with
    /// HEAD_CODE1 and masked with HEAD_CODE2, the same formula Read verifies on replies. The length
    /// field is a ushort, so the body must stay under 65536 bytes for the header to match it.
    /// </summary>
    private static byte[] Frame(int id, object pack)
    {
        byte[] body;
        Assert.True(ProtocolManager.GetProtocolManager().GetEncode(id, pack, out body));
        ushort len = (ushort)body.Length;
        ushort code = (ushort)((len ^ IODefine.HEAD_CODE1) & IODefine.HEAD_CODE2);
        MemoryStream m = new MemoryStream();
        BinaryWriter w = new BinaryWriter(m);
        w.Write(IODefine.HEAD_MARK);
        w.Write(code);
        w.Write(len);
        w.Write(body);
        return m.ToArray();
    }

    // Reads one reply frame and gives its message id and body.
    private static int Read(NetworkStream s, out byte[] body)
    {
        byte[] head = ReadExactly(s, 6);
        // The length sits at offset 4 and must be known before the code at offset 2 can be
        // checked.
        ushort len = BitConverter.ToUInt16(head, 4);
        Assert.Equal(IODefine.HEAD_MARK, BitConverter.ToUInt16(head, 0));
        Assert.Equal((ushort)((len ^ IODefine.HEAD_CODE1) & IODefine.HEAD_CODE2), BitConverter.ToUInt16(head, 2));
        body = ReadExactly(s, len);
        // The id is the body's first four bytes, so a reply body shorter than that throws here.
        return BitConverter.ToInt32(body, 0);
    }

    private static byte[] ReadExactly(NetworkStream s, int n)
    {
        byte[] b = new byte[n];
        // NetworkStream.Read may return fewer bytes than asked for, so this loops until n bytes
        // are in; a return of 0 means the peer closed and fails the test instead of looping
        // forever.
        for (int got = 0; got < n; )
        {
            int r = s.Read(b, got, n - got);
            Assert.True(r > 0, "connection closed");
            got += r;
        }
        return b;
    }

    private static List<int> ReadIds(NetworkStream s, int count)
    {
        List<int> ids = new List<int>();
        byte[] body;
        for (int i = 0; i < count; i++)
        {
            ids.Add(Read(s, out body));
        }
        return ids;
    }

    private static NetworkStream Connect(Server server)
    {
        TcpClient c = new TcpClient("127.0.0.1", server.TcpPort);
        // With a 10-second timeout, a reply that never comes makes Read throw instead of hanging
        // the run.
        c.ReceiveTimeout = 10000;
        return c.GetStream();
    }

    [Fact]
    public void AFrameSplitAcrossReadsAndTwoFramesInOneReadAreBothRead()
    {
        Server server = new Server();
        server.Start(0, 0);
        try
        {
            NetworkStream s = Connect(server);
            byte[] version = Frame(Protocol._MESSAGE_ID.LOGINPRO_VERSION, PackBuild.GetPackBuild().GetLoginVersionPack(1, VarDef.GAME_VERSION));
            // one frame in three pieces: inside the header, then inside the body
            s.Write(version, 0, 3);
            s.Flush();
            // The pauses make it likely that each piece reaches the server in its own read: the
            // first cut falls inside the 6-byte header, the second 2 bytes into the body.
            Thread.Sleep(100);
            s.Write(version, 3, 5);
            s.Flush();
            Thread.Sleep(100);
            s.Write(version, 8, version.Length - 8);
            Assert.Equal(new List<int> { Protocol._MESSAGE_ID.LOGINPRO_VERSION_ACK }, ReadIds(s, 1));

            // two frames in one write
            byte[] fast = Frame(Protocol._MESSAGE_ID.LOGINPRO_FASTREGI, PackBuild.GetPackBuild().GetLoginFastregi());
            byte[] both = new byte[version.Length + fast.Length];
            version.CopyTo(both, 0);
            fast.CopyTo(both, version.Length);
            s.Write(both, 0, both.Length);
            // Both acks must come back in request order, so the second frame has to be taken from
            // the buffer that held the first.
            Assert.Equal(new List<int> { Protocol._MESSAGE_ID.LOGINPRO_VERSION_ACK, Protocol._MESSAGE_ID.LOGINPRO_FASTREGI_ACK }, ReadIds(s, 2));
        }
        finally
        {
            // Stopping the server in finally keeps a failed assertion from leaving it running.
            server.Stop();
        }
    }

    [Fact]
    public void PushesAfterALoginComeInTheOrderTheClientNeeds()
    {
        Server server = new Server();
        server.Start(0, 0);
        try
        {
            server.NewAccount("named01", "secret1").NickName = "Named";
            server.NewAccount("noname1", "secret1");

            NetworkStream s = Connect(server);
            s.Write(Frame(Protocol._MESSAGE_ID.LOGINPRO_ENTER, PackBuild.GetPackBuild().GetLoginEnterPack(1, "named01", "secret1")));
            // ReadIds compares the whole sequence, so any reordering of these seven pushes fails
            // the test.
            Assert.Equal(new List<int> { 80030, 80045, 80303, 80088, 80901, 80801, 82101 }, ReadIds(s, 7));

            // no name yet: only the name prompt; the sync follows the name
            s = Connect(server);
            s.Write(Frame(Protocol._MESSAGE_ID.LOGINPRO_ENTER, PackBuild.GetPackBuild().GetLoginEnterPack(1, "noname1", "secret1")));
            byte[] body;
            // The unnamed account gets only the first two pushes, then an 80306 whose int at body
            // offset 4 is the code checked next.
            Assert.Equal(new List<int> { 80030, 80045 }, ReadIds(s, 2));
            Assert.Equal(80306, Read(s, out body));
            Assert.Equal(90001002, BitConverter.ToInt32(body, 4));
            s.Write(Frame(Protocol._MESSAGE_ID.USER_CREATENAME, PackBuild.GetPackBuild().GetUserCreateNamePack("Nick")));
            Assert.Equal(80306, Read(s, out body));
            Assert.Equal(90001005, BitConverter.ToInt32(body, 4));
            // Once the name is set, a second 80306 carries a different code, then the remaining
            // five pushes of a named login follow.
            Assert.Equal(new List<int> { 80303, 80088, 80901, 80801, 82101 }, ReadIds(s, 5));

            // a wrong password is refused
            s = Connect(server);
            s.Write(Frame(Protocol._MESSAGE_ID.LOGINPRO_ENTER, PackBuild.GetPackBuild().GetLoginEnterPack(1, "named01", "wrong11")));
            // A wrong password gets only the first reply id, with its own code at offset 4.
            Assert.Equal(80030, Read(s, out body));
            Assert.Equal(90000070, BitConverter.ToInt32(body, 4));
        }
        finally
        {
            server.Stop();
        }
    }
}
