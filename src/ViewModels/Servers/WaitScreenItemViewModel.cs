/*
 * Holds the state of one mod row on a wait screen: its name, published id, status and download
 * progress. Each property goes through the base ViewModel's SetValue. SetProgress is the place
 * where visibility is derived from the progress value.
 */
using System;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.ViewModels.Servers
{
    public class WaitScreenItemViewModel : ViewModel
    {
        private string _modName;
        private WaitScreenItemStatus _status;
        private UInt64 _publishedId;
        private bool _isProgressIndeterminate;
        private bool _isProgressVisible;
        private double _progress;

        public void SetProgress(double progress)
        {
            Progress = progress;
            // The bar shows only strictly between 0 and 99.9, so 0 hides it, 50 shows it, and
            // 99.95 or 100 hides it again.
            IsProgressVisible = progress > 0 && progress < 99.9;
        }

        public double Progress
        {
            get { return _progress; }
            set { SetValue(ref _progress, value); }
        }

        public bool IsProgressVisible
        {
            get { return _isProgressVisible; }
            set { SetValue(ref _isProgressVisible, value); }
        }

        public bool IsProgressIndeterminate
        {
            get { return _isProgressIndeterminate; }
            set { SetValue(ref _isProgressIndeterminate, value); }
        }

        public UInt64 PublishedId
        {
            get { return _publishedId; }
            set { SetValue(ref _publishedId, value); }
        }

        public string ModName
        {
            get { return _modName; }
            set { SetValue(ref _modName, value); }
        }

        public WaitScreenItemStatus Status
        {
            get { return _status; }
            set { SetValue(ref _status, value); }
        }
    }
}
