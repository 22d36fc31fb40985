using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Launcher.ViewModels;
using SharedResources;

namespace Launcher.Controls
{
	public partial class MainWindowUniversalProgressBarControl : UserControl
	{
		/// <summary>
		/// Length of the slide between bars; every call to GoToIndex restarts a slide of this
		/// length from the current margin.
		/// </summary>
		private static readonly TimeSpan AnimationDuration = TimeSpan.FromSeconds(0.2);

		private int _selectedIndex;
		private Storyboard _runningAnimation;

		private UniversalProgressBarViewModel _universalProgressBarViewModel;

		public MainWindowUniversalProgressBarControl()
		{
			InitializeComponent();

			MouseWheel += OnMouseWheel;

			UpdateUI();

			DataContextChanged += OnDataContextChanged;
		}

		private void OnViewModelReady(object sender, EventArgs eventArgs)
		{
			AttachToViewModel();
		}

		private void AttachToViewModel()
		{
			if (_universalProgressBarViewModel != null)
				_universalProgressBarViewModel.PropertyChanged -= UniversalProgressBarViewModelOnPropertyChanged;

			_universalProgressBarViewModel = ((LauncherViewModel)DataContext).UniversalProgressBarViewModel;
			if (_universalProgressBarViewModel != null)
				_universalProgressBarViewModel.PropertyChanged += UniversalProgressBarViewModelOnPropertyChanged;
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// The cast assumes the new DataContext is always a LauncherViewModel; any other type
			// throws here.
			if (e.NewValue == null)
				return;
			_universalProgressBarViewModel = ((LauncherViewModel)e.NewValue).UniversalProgressBarViewModel;
			((LauncherViewModel)DataContext).ViewModelReady += OnViewModelReady;
			AttachToViewModel();
		}

		private void UniversalProgressBarViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Every property change re-runs the scroll, even when the index is unchanged.
			GoToIndex(_universalProgressBarViewModel.SelectedIndex);
			UpdateUI();
		}

		private void OnMouseWheel(object sender, MouseWheelEventArgs e)
		{
			// Only the sign of the wheel delta counts, so one notch and a fast spin both move a
			// single bar.
			if (Math.Sign(e.Delta) > 0) Up();
			else if (Math.Sign(e.Delta) < 0) Down();
		}

		private void Up()
		{
			if (_universalProgressBarViewModel != null && _universalProgressBarViewModel.PreviousStatusBar != null)
				_universalProgressBarViewModel.PreviousStatusBar.Execute(null);
		}

		private void Down()
		{
			if (_universalProgressBarViewModel != null && _universalProgressBarViewModel.NextStatusBar != null)
				_universalProgressBarViewModel.NextStatusBar.Execute(null);
		}

		private void GoToIndex(int selectedIndex)
		{
			_selectedIndex = selectedIndex;

			// Each status bar fills the visible height of OuterBorder, so index 2 with a 30 px
			// border scrolls the panel up by 60 px.
			var scrollTo = (double)_selectedIndex * OuterBorder.ActualHeight;

			// A slide still running is stopped so that two storyboards never fight over the
			// panel's margin.
			if (_runningAnimation != null)
				_runningAnimation.Stop();

			var motionAnimation = new ThicknessAnimation(new Thickness(0, -scrollTo, 0, 0), new Duration(AnimationDuration));
			Storyboard.SetTargetProperty(motionAnimation, new PropertyPath(FrameworkElement.MarginProperty));
			Storyboard.SetTarget(motionAnimation, AnimatedPanel);

			var storyBoard = new Storyboard();
			storyBoard.Children.Add(motionAnimation);
			// Command states are refreshed again once the slide ends, as well as right away below.
			storyBoard.Completed += (sender, args) => UpdateUI();
			storyBoard.Begin();

			_runningAnimation = storyBoard;

			UpdateUI();
		}

		private void UpdateUI()
		{
			// The buttons can be null during InitializeComponent, and Command stays null until the
			// binding resolves, so the refresh is skipped then.
			if (UpButton != null && UpButton.Command != null && DownButton != null)
			{
				((RelayCommand) UpButton.Command).Update();
				((RelayCommand) DownButton.Command).Update();
			}

			CommandManager.InvalidateRequerySuggested();
		}
	}
}
