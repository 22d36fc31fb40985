/*
 * Collects the settings for one game start: the parameter provider, extra parameters, vanilla and
 * connect switches, direct-connect data, platform override and mission.
 */
namespace Launcher.ViewModels
{
    public interface IGameParameterProcessorContext
    {
        ILegacyGameParametersProvider ParameterProvider { get; set; }

        string ExtraParameters { get; }

        bool ForceVanilla { get; }

        bool IgnoreConnect { get; }

        string DirectConnectIpAddress { get; }

        ushort? DirectConnectPort { get; }

        string DirectConnectPassword { get; }

        GamePlatform? GamePlatformOverride { get; }

        string MissionName { get; }
    }
}
