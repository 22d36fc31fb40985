namespace Launcher.Tests
{
    using Launcher.Reporting;
    using Xunit;

    public class ExitCodesToNameConverterTests
    {
        [Fact]
        public void NamesSpecificAndNtStatusCodesAndLeavesUnknownOnesUnnamed()
        {
            // Both a specific code and an NT status code get names. Any other code gives null, not
            // a formatted number.
            Assert.Equal("STATUS_CPP_EH_EXCEPTION", ExitCodesToNameConverter.GetErrorCodeName(0xE06D7363));
            Assert.Equal("STATUS_ACCESS_VIOLATION", ExitCodesToNameConverter.GetErrorCodeName(0xC0000005));
            Assert.Null(ExitCodesToNameConverter.GetErrorCodeName(0x12345678));
        }
    }
}
