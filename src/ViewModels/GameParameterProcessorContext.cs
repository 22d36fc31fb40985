/*
 * Carries launch settings into ProcessParameters as plain settable properties. Direct connect
 * applies when the address or port is non-null, and the password is only added in that case.
 */
using Utils;

namespace Launcher.ViewModels
{
    class GameParameterProcessorContext : IGameParameterProcessorContext, IFluffParameters
    {
        public ILegacyGameParametersProvider ParameterProvider { get; set; }

        public string ExtraParameters { get; set; }

        public bool ForceVanilla { get; set; }

        public bool IgnoreConnect { get; set; }

        public string DirectConnectIpAddress { get; set; }
        public ushort? DirectConnectPort { get; set; }
        public string DirectConnectPassword { get; set; }
        public GamePlatform? GamePlatformOverride { get; set; }
        public string MissionName { get; set; }
    }
}
