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

            stream.Position = 0;
            var invite = Assert.IsType<InviteMsg>(protocol.ReadMsg());
            Assert.Equal(MsgCode.Invite, invite.Code);
            Assert.Equal("127.0.0.1:2302", invite.ConnectAddress);
            Assert.Equal("secret", invite.Password);
            Assert.IsType<FocusMsg>(protocol.ReadMsg<Msg>());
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
