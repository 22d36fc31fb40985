/*
 * Analytics entry point that is initialized with the Steam state and can queue or force events. It
 * can be stopped, finishes sending asynchronously with a bool result, and is disposable.
 */
using System;
using System.Threading.Tasks;

namespace Launcher.Statistics
{
    public interface IStatisticsFacade : IDisposable
    {
        bool IsInitialized { get; }

        bool IsSendingEnabled { get; set; }

        bool IsSendingEnabledFlagReset { get; }

        void Init(bool isSteamInitialized);

        void Stop();

        void QueueEvent(AnalyticsEventBase eventObject);

        void ForceEvent(AnalyticsEventBase eventObject);

        Task<bool> FinishSendingAsync();
    }
}
