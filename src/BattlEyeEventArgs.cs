/*
 * Carries a BattlEye status code and optional message lines through an event, and sorts status
 * codes into error, info and invariant groups using fixed lookup sets. The three checks only test
 * set membership, so a code missing from every set reports false from all of them.
 */
namespace Launcher
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    using Utils;

    public class BattlEyeEventArgs : EventArgs
    {
        public BattlEyeStatusCode Code { get; private set; }

        public IEnumerable<string> Messages { get; private set; }

        /// <summary>
        /// Uses an empty sequence, so Messages is never null even for codes that carry no text.
        /// </summary>
        public BattlEyeEventArgs(BattlEyeStatusCode code)
            : this(code, Enumerable.Empty<string>())
        {
        }

        public BattlEyeEventArgs(BattlEyeStatusCode code, [NotNull] IEnumerable<string> messages)
        {
            // Rejecting null here means every instance has a Messages sequence that handlers can
            // enumerate without checking.
            if (messages == null)
            {
                throw new ArgumentNullException("messages");
            }

            Code = code;
            Messages = messages;
        }
    }

    public static class BattlEyeStatusCodeExtensions
    {
        /// <summary>
        /// Each IsError, IsInfo or IsInvariant call reads these sets directly, so changing their
        /// contents changes classification for every caller at once.
        /// </summary>
        internal static ISet<BattlEyeStatusCode> ErrorStatesCollection = new HashSet<BattlEyeStatusCode>
            {
                BattlEyeStatusCode.InstallFailed
                , BattlEyeStatusCode.InitializationFailed
                , BattlEyeStatusCode.LaunchFailed
                , BattlEyeStatusCode.StartFailed
            };

        internal static ISet<BattlEyeStatusCode> InfoStatesCollection = new HashSet<BattlEyeStatusCode>
            {
                BattlEyeStatusCode.InstallingService
                , BattlEyeStatusCode.Installed
                , BattlEyeStatusCode.Starting
                , BattlEyeStatusCode.Updating
                , BattlEyeStatusCode.LaunchingGame
            };

        internal static ISet<BattlEyeStatusCode> InvariantStatesCollection = new HashSet<BattlEyeStatusCode>
            {
                BattlEyeStatusCode.FileLoadingBlocked
                , BattlEyeStatusCode.CommunicationFailed
                , BattlEyeStatusCode.UpdateFailed
                , BattlEyeStatusCode.StartFailedWillRetry
            };

        /// <summary>
        /// Returns 1 only for InitializationFailed and FileLoadingBlocked, and 0 for every other
        /// code. The result does not depend on the three sets.
        /// </summary>
        public static int NumberOfMessages(this BattlEyeStatusCode code)
        {
            if (code == BattlEyeStatusCode.InitializationFailed || code == BattlEyeStatusCode.FileLoadingBlocked)
            {
                return 1;
            }

            return 0;
        }

        public static bool IsError(this BattlEyeStatusCode code)
        {
            return ErrorStatesCollection.Contains(code);
        }

        public static bool IsInfo(this BattlEyeStatusCode code)
        {
            return InfoStatesCollection.Contains(code);
        }

        public static bool IsInvariant(this BattlEyeStatusCode code)
        {
            return InvariantStatesCollection.Contains(code);
        }
    }
}
