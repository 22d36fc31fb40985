/*
 * Builds the command line used to launch the game. It starts from the provider's stored command
 * line, wrapped in a CommandLineContainer. It then either merges in the mods from GetLoadedMods or
 * strips mod parameters, and makes sure a mod entry is requested. Next it swaps any existing
 * connect parameter for direct-connect values, and finally appends the raw extra parameters.
 * Subclasses supply only the list of loaded mods, and the failsafe subclass supplies none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Launcher;
using Utils;

namespace Launcher.ViewModels
{
    abstract class GameParameterProcessorBase : IGameParameterProcessor
    {
        public bool CanProcessMods { get; set; }

        public string ProcessParameters([NotNull] IGameParameterProcessorContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            // With no provider the command line starts empty; otherwise the override platform, if
            // set, wins over the provider's current platform.
            string exeParams = context.ParameterProvider == null
                ? ""
                : context.ParameterProvider.GetCommandLine(context.GamePlatformOverride ?? context.ParameterProvider.GetCurrentPlatform());

            CommandLineContainer clc = new CommandLineContainer(exeParams);

            if (!context.ForceVanilla)
            {
                ConcatenateModParameters(clc);
            }
            else
            {
                RemoveModParamters(clc);
            }

            // This runs after the mod step, so with ForceVanilla, where every mod parameter was
            // just removed, ReduceAndReplace is always called here with an empty mod value.
            if (!clc.HasParameter("mod"))
            {
                clc.ReduceAndReplace("-", "mod", "");
            }

            // Direct connect is triggered by a non-null address even when it is blank, so an
            // address of "" strips the old connect parameter without adding a new one.
            bool shouldHandleDirectConnect = context.DirectConnectIpAddress != null || context.DirectConnectPort != null;

            // The stored connect parameter is dropped either on request or because direct-connect
            // values replace it.
            if (context.IgnoreConnect || shouldHandleDirectConnect)
            {
                 RemoveConnectParameter(clc);
            }

            if (shouldHandleDirectConnect)
            {
                if (!string.IsNullOrWhiteSpace(context.DirectConnectIpAddress))
                {
                    clc.ReduceAndReplace("-", "connect", context.DirectConnectIpAddress);
                }
                if (context.DirectConnectPort != null)
                {
                    // The nullable port is written in decimal, so a port of 2302 becomes the value
                    // "2302".
                    clc.ReduceAndReplace("-", "port", context.DirectConnectPort.Value.ToString());
                }
                if (!string.IsNullOrWhiteSpace(context.DirectConnectPassword))
                {
                    clc.ReduceAndReplace("-", "password", context.DirectConnectPassword);
                }
            }

            exeParams = clc.ToString();

            // Extra parameters are appended verbatim after a single space and are not parsed, so
            // they can repeat names already in the container.
            if (!string.IsNullOrWhiteSpace(context.ExtraParameters))
            {
                exeParams += " " + context.ExtraParameters;
            }
            
            return exeParams;
        }

        private static string RemoveConnectParam(string exeParams)
        {
            var parser = new ArmaStyleCommandLineToArgsParser();

            var parameters = parser.ParseCommandLine(exeParams).ToList();
            parameters.RemoveWhere(t => t.StartsWith("-connect", StringComparison.InvariantCultureIgnoreCase) ||
                                      t.StartsWith("\"-connect", StringComparison.InvariantCultureIgnoreCase));

            return string.Join(" ", parameters);
        }
        
        private static string RemoveModParamters(string exeParams)
        {
            var parser = new ArmaStyleCommandLineToArgsParser();

            var validParams = from parameter in parser.ParseCommandLine(exeParams)
                              where !String.IsNullOrWhiteSpace(parameter)
                              where !IsModParameter(parameter)
                              select parameter;

            exeParams = string.Join(" ", validParams);
            return exeParams;
        }

        private static void RemoveModParamters(CommandLineContainer clc)
        {
            clc.Parameters.RemoveWhere(t => t.MatchName("mod"));
        }

        private static void RemoveConnectParameter(CommandLineContainer clc)
        {
            clc.Reduce("connect");
        }

        /// <summary>
        /// Merges mods into one mod entry: the loaded mods come first, followed by the command
        /// line's own mod values with ';' trimmed from their ends, all joined with ';'.
        /// </summary>
        private void ConcatenateModParameters(CommandLineContainer clc)
        {
            List<string> loadedMods = GetLoadedMods();

            var mods = clc.GetValue("mod").Select(t => t.Trim(';'));
            clc.Reduce("mod");

            clc.ReduceAndReplace("-", "mod", string.Join(";", loadedMods.Concat(mods)));
        }

        private string ConcatenateModParameters(string exeParams)
        {
            List<string> loadedMods = GetLoadedMods();

            var parser = new ArmaStyleCommandLineToArgsParser();

            var mods = (from parameter in parser.ParseCommandLine(exeParams)
                        where IsModParameter(parameter)
                        select parameter.Replace("\"", "").Trim(';').Remove(0, "-mod=".Length)).ToList();

            var validParams = from parameter in parser.ParseCommandLine(exeParams)
                              where !String.IsNullOrWhiteSpace(parameter)
                              where !IsModParameter(parameter)
                              select parameter;

            string addPram = string.Format(" \"-mod={0}\"", string.Join(";", loadedMods.Concat(mods)));

            exeParams = string.Join(" ", validParams) + addPram;
            return exeParams;
        }

        /// <summary>
        /// A parameter is treated as a mod parameter when it begins with -mod=, with or without a
        /// leading double quote, ignoring case.
        /// </summary>
        private static bool IsModParameter(string p)
        {
            return p.StartsWith("-mod=", StringComparison.InvariantCultureIgnoreCase) ||
                   p.StartsWith("\"-mod=", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Supplies the mods that go before any mod values from the command line; the result must
        /// not be null, since Concat enumerates it.
        /// </summary>
        protected abstract List<String> GetLoadedMods();
    }

    /// <summary>
    /// Supplies no loaded mods, so the merged mod entry holds only the mods already on the command
    /// line.
    /// </summary>
    class FailsafeGameParameterProcessor : GameParameterProcessorBase
    {
        protected override List<string> GetLoadedMods()
        {
            return new List<string>();
        }
    }
}
