/*
 * Bundles a parameter set with a preset view model so that both can be passed together as a single
 * argument.
 */
namespace Launcher.ViewModels
{
    class PlayArmaWithPresetParameter
    {
        public CustomControls.Parameters Parameters { get; set; }

        public PresetViewModel PresetViewModel { get; set; }

        public PlayArmaWithPresetParameter(CustomControls.Parameters parameters, PresetViewModel presetViewModel)
        {
            Parameters = parameters;
            PresetViewModel = presetViewModel;
        }
    }
}
