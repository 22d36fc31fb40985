/*
 * Writes messages through a LauncherPipeProtocol into a memory stream, rewinds the stream and
 * reads them back with the same protocol object. The tests cover several messages kept in order, a
 * message that arrives only a few bytes per read, and refusal of a serializable Msg type defined
 * outside the launcher.
 */
namespace Launcher.Tests
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using Xunit;

    public class LauncherPipeProtocolTests
    {
        [Serializable]
        public class ForeignMsg : Msg
        {
        }

        [Fact]
        public void InviteAndFocusMessagesAreReadBackInOrder()
        {
            var stream = new MemoryStream();
            var protocol = new LauncherPipeProtocol(stream);
            protocol.SendMsg(new InviteMsg("127.0.0.1:2302", "secret"));
            protocol.SendMsg(new FocusMsg());

            // Reading starts at the stream's current position, which the writes left at the end,
            // so the stream is rewound first.
            stream.Position = 0;
            var invite = Assert.IsType<InviteMsg>(protocol.ReadMsg());
            Assert.Equal(MsgCode.Invite, invite.Code);
            Assert.Equal("127.0.0.1:2302", invite.ConnectAddress);
            Assert.Equal("secret", invite.Password);
            Assert.IsType<FocusMsg>(protocol.ReadMsg<Msg>());
        }

        // A pipe that hands over at most a few bytes a read, as when a message comes in chunks.
        private class ChunkedStream : MemoryStream
        {
            public override int Read(byte[] buffer, int offset, int count)
            {
                // Each read is capped at 16 bytes, so a reader that expects one Read to return a
                // whole message would get only part of it.
                return base.Read(buffer, offset, Math.Min(count, 16));
            }
        }

        [Fact]
        public void MessageDeliveredInChunksIsReadWhole()
        {
            var stream = new ChunkedStream();
            var protocol = new LauncherPipeProtocol(stream);
            protocol.SendMsg(new InviteMsg("127.0.0.1:2302", "secret"));

            stream.Position = 0;
            var invite = Assert.IsType<InviteMsg>(protocol.ReadMsg());
            Assert.Equal("127.0.0.1:2302", invite.ConnectAddress);
        }

        [Fact]
        public void MessageOfATypeOutsideTheLauncherIsRefused()
        {
            var stream = new MemoryStream();
            var protocol = new LauncherPipeProtocol(stream);
            protocol.SendMsg(new ForeignMsg());

            stream.Position = 0;
            Assert.Throws<SerializationException>(() => protocol.ReadMsg());
        }
    }
}
