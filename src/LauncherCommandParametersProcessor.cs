/*
 * Turns the launcher's command-line arguments into a CommandParameters object. Known switches
 * become flags by case-insensitive exact match, and every argument not reserved for the launcher
 * is rebuilt into one string for the game. Parse is the only entry point; the helpers are static
 * and keep no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utils;
using Utils.Web;

namespace Launcher
{
    internal class LauncherCommandParametersProcessor : ICommandParametersParser
    {
        private const string DisableLauncherHwAcceleration = "-nohwa";
        private const string LaunchWithSaveMode = "-safemode";
        private const string NolauncherParamName = "-nolauncher";
        private const string DevParamName = "-devmode";

        private const string BattleEyeParameterName = "-useBE";

        /// <summary>
        /// Names ending in "=" take a value and are matched by prefix when filtering, as in
        /// "-inGame=1".
        /// </summary>
        private const string InGameParamName = "-inGame=";
        private const string OpenedFromParamName = "-openedFrom=";
        private const string SkipServerBrowser = "-skipserverbrowser";
        /// <summary>
        /// The platform switches are flagged, but they are not in LauncherParameters, so they also
        /// stay in NonLauncherParameters.
        /// </summary>
        private const string Platform32ParameterName = "-win32";
        private const string Platform64ParameterName = "-win64";

        private const string RestartAsAdminCommand = "restartAsPriviledged";
        private const string RestartCommand = "restart";

        /// <summary>
        /// Matches the whole argument, so a value form such as "-useBE=1" doesn't count.
        /// </summary>
        private static bool IsParameterPresent(IEnumerable<string> parameters, string parameterName)
        {
            return parameters.Contains(parameterName, StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Traces: "-nolauncher" is an exact launcher name and is dropped; "-inGame=2" starts with
        /// "-inGame=" and is dropped; "-mod=a" is kept; "-nolauncher=" ends with "=", so it skips
        /// the exact-name test, matches no "=" prefix, and is kept.
        /// </summary>
        private static string ExtractNonLauncherCommandLine([NotNull] IEnumerable<string> parameters)
        {
            var nonLauncherParameters = new List<string>();
            foreach (var parameter in parameters ?? Enumerable.Empty<string>())
            {
                // Blank and whitespace-only arguments are dropped, and a null list is treated as
                // empty.
                if (string.IsNullOrWhiteSpace(parameter))
                {
                    continue;
                }

                if (parameter.EndsWith("=") || !LauncherParameters.Contains(parameter, StringComparer.InvariantCultureIgnoreCase))
                {
                    if (!LauncherParameters.Any(lParam => lParam.EndsWith("=") && parameter.StartsWith(lParam, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        nonLauncherParameters.Add(parameter);
                    }
                }
            }

            var options = nonLauncherParameters
                .Select(parameter => parameter.StartsWith("+") ? parameter : WebUtility.UrlDecode(parameter)).ToList();

            // The arguments are joined with single spaces, and no quotes are added around values
            // that contain spaces.
            return string.Join(" ", options);
        }

        public ICommandParameters Parse(IList<string> parameters)
        {
            if (parameters == null)
            {
                throw new System.ArgumentNullException("parameters");
            }

            // Each flag scans the whole list again, so the order of arguments doesn't matter.
            return new CommandParameters
            {
                IsPresentDisableHwAcceleration = IsParameterPresent(parameters, DisableLauncherHwAcceleration),
                IsPresentLaunchWithSafeMode = IsParameterPresent(parameters, LaunchWithSaveMode),
                IsPresentNoLauncher = IsParameterPresent(parameters, NolauncherParamName),
                IsPresentDevMode = IsParameterPresent(parameters, DevParamName),
                HasNoParameter = !parameters.Any(),
                HasOnlyRestartCommand = parameters.Count == 1 && IsParameterPresent(parameters, RestartCommand),
                IsUseBattleEyeParameterPresent = IsParameterPresent(parameters, BattleEyeParameterName),
                NonLauncherParameters = ExtractNonLauncherCommandLine(parameters),
                IsPresentWin32 = IsParameterPresent(parameters, Platform32ParameterName),
                IsPresentWin64 = IsParameterPresent(parameters, Platform64ParameterName),
            };
        }

        /// <summary>
        /// Arguments stripped from the game command line. The restart-as-admin,
        /// skip-server-browser, in-game and opened-from entries are only stripped, never flagged by
        /// Parse.
        /// </summary>
        private static readonly string[] LauncherParameters =
        {
            NolauncherParamName,
            DisableLauncherHwAcceleration,
            LaunchWithSaveMode,
            RestartCommand,
            RestartAsAdminCommand,
            DevParamName,
            BattleEyeParameterName,
            InGameParamName,
            OpenedFromParamName,
            SkipServerBrowser
        };
    }
}
