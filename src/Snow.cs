/*
 * Animates snowflakes on a WPF canvas: when no particles exist yet it adds one hundred Image
 * elements, then on every WPF render frame moves, scales, rotates and fades them. Frame time comes
 * from a stopwatch restarted each frame and is scaled against a 60 fps baseline. Start and Stop
 * never remove the flakes; they set a target that the overall fade level approaches, and once
 * stopped and faded out the render handler is detached. Canvas resizes rescale the stored particle
 * positions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Launcher
{
	public class Snow
	{
		/// <summary>
		/// Fade scale is 0 to 200; MoveSnowflake divides by this to get a 0 to 1 multiplier.
		/// </summary>
		private const int MaxOpacity = 200;
		private const int NumberOfParticles = 100;
		private const int ParticleSize = 15;
		/// <summary>
		/// Width floor, so spawning, wrapping and resize ratios work even before layout gives the
		/// canvas a width.
		/// </summary>
		private const int MinCanvasWidth = 500;
		private readonly IList<SnowParticle> _particles = new List<SnowParticle>();
		private readonly Random _rnd = new Random(DateTime.Now.Millisecond);
		/// <summary>
		/// Measures time since the previous frame; started in the constructor, so the first delta
		/// counts from construction.
		/// </summary>
		private readonly Stopwatch _stopwatch;
		private readonly Canvas _targetCanvas;
		/// <summary>
		/// Captured so Hook and Unhook change the static Rendering event on the creating thread.
		/// </summary>
		private readonly Dispatcher _dispatcher;
		/// <summary>
		/// Starts at 0, so flakes fade in toward the 200 target.
		/// </summary>
		private float _currentOpacity;
		private bool _enabled = true;
		private bool _isHooked;
		private int _targetOpacity = MaxOpacity;

		public Snow(Canvas targetCanvas)
		{
			if(targetCanvas == null)
			{
				throw new ArgumentNullException("targetCanvas");
			}

			_dispatcher = Dispatcher.CurrentDispatcher;
			_targetCanvas = targetCanvas;
			_stopwatch = new Stopwatch();

			_stopwatch.Start();

		    // OnLoaded is called directly and also on Loaded; particles are only added the first
		    // time.
		    targetCanvas.Loaded += OnLoaded;
            targetCanvas.SizeChanged += OnSizeChanged;
            OnLoaded(this, new RoutedEventArgs());
		}

		public bool Enabled
		{
			get { return _enabled; }
		}

		private void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
		    // Example: widening from 400 to 1000 gives 1000/500 = 2, because 400 is raised to the
		    // 500 floor, so every X doubles.
		    double newWidthRatio = Math.Max(e.NewSize.Width, MinCanvasWidth)/
		                           Math.Max(e.PreviousSize.Width, MinCanvasWidth);
		    // Height has no floor, so a previous height of 0 keeps the ratio at 1.
		    double newHeightRatio = e.PreviousSize.Height > 0 ? e.NewSize.Height/e.PreviousSize.Height : 1;
			foreach(SnowParticle particle in _particles)
			{
                particle.Y *= newHeightRatio;
                particle.X *= newWidthRatio;
            }
		}

		private void Hook()
		{
		    // Removing before adding leaves one subscription when Hook runs while still hooked,
		    // e.g. Start soon after Stop.
		    _dispatcher.Invoke(() =>
		    {
		        CompositionTarget.Rendering -= CompositionTargetOnRendering;
		        CompositionTarget.Rendering += CompositionTargetOnRendering;
		    });
            _isHooked = true;
		}

		private void Unhook()
		{
		    _dispatcher.Invoke(() => { CompositionTarget.Rendering -= CompositionTargetOnRendering; });
            _isHooked = false;
		}

		private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
		{
			if(_particles.Count > 0)
			{
				return;
			}
			try
			{
				Uri source = new Uri("pack://application:,,,/" + Assembly.GetExecutingAssembly().GetName().Name +
				                     ";component/Themes/DefaultStyle/Images/sf.png");

				var bitmapImage = new BitmapImage(source);
				RenderOptions.SetBitmapScalingMode(bitmapImage, BitmapScalingMode.LowQuality);
				// Freezing the shared bitmap once downloaded makes it unmodifiable, so the hundred
				// images share it without change tracking.
				bitmapImage.DownloadCompleted += (o, args) =>
				{
					bitmapImage.Freeze();
				};
				for(int i = 0; i < NumberOfParticles; i++)
				{
					// All flakes share one bitmap and start 15 px square at half opacity.
					var image = new Image {Source = bitmapImage, Stretch = Stretch.Uniform, Opacity = 0.5, Width = ParticleSize, Height = ParticleSize};

					// Order matters: MoveSnowflake casts Children[0] to the scale and Children[1]
					// to the rotation.
					var transformGroup = new TransformGroup();
					transformGroup.Children.Add(new ScaleTransform());
					transformGroup.Children.Add(new RotateTransform {CenterX = 0.5, CenterY = 0.5});

					image.RenderTransform = transformGroup;
					_targetCanvas.Children.Add(image);

					var snowParticle = new SnowParticle {Element = image};

					ResetParticle(snowParticle);
					_particles.Add(snowParticle);
				}

				// If anything above throws, the empty catch skips this, leaving already added
				// flakes unanimated.
				Hook();
			} catch
			{
			}
		}

		private void ResetParticle(SnowParticle particle)
		{
			// Speed is in [0, 5); Y is -100 to -1, above the top; X runs from 20 to the floored
			// width minus one.
			particle.Speed = (float) (5.0*_rnd.NextDouble());
			particle.Opacity = 0.5;
			particle.Counter = 0f;
			particle.Radius = 1;
			particle.Y = _rnd.Next(-100, 0);

			particle.X = _rnd.Next(20, GetCanvasWidth());
		}

		private void CompositionTargetOnRendering(object sender, EventArgs e)
		{
		    try
		    {
                // Reading then restarting makes delta the time since the last frame only.
                TimeSpan delta = _stopwatch.Elapsed;
                _stopwatch.Restart();
                // Each frame moves opacity by the frame factor, clamped so it stops at the
                // target.
                if (_currentOpacity > _targetOpacity)
                {
                    _currentOpacity = Math.Max(_currentOpacity - RecalculateFrameSpeed(delta), _targetOpacity);
                }
                if (_currentOpacity < _targetOpacity)
                {
                    _currentOpacity = Math.Min(_currentOpacity + RecalculateFrameSpeed(delta), _targetOpacity);
                }
                // Only after Stop: once the fade is within 0.3 of zero the handler detaches, and
                // the flakes keep their state for a later Start.
                if (!_enabled && Math.Abs(_currentOpacity - _targetOpacity) < 0.3f)
                {
                    Unhook();
                }
                foreach (SnowParticle particle in _particles)
                {
                    MoveSnowflake(particle, delta);
                }
            }
            catch (Exception)
		    {
		    }
		}

		/// <summary>
		/// Converts frame time to a multiple of a 60 fps frame: 16 ms gives 0.96, 33 ms gives 1.98.
		/// Only the Milliseconds component is used, so a 1.2 s gap counts as 200 ms.
		/// </summary>
		private static float RecalculateFrameSpeed(TimeSpan deltaTime)
		{
			return deltaTime.Milliseconds/1000f*60f;
		}

		private void MoveSnowflake(SnowParticle particle, TimeSpan deltaTime)
		{
			FrameworkElement snowflake = particle.Element;
			double top = particle.Y;
			double left = particle.X;

			float fpsRatio = RecalculateFrameSpeed(deltaTime);
			double random = _rnd.NextDouble();
			// Random drift of 0.01*(0.7 - r) with r in [0, 1) lies in (-0.003, 0.007], averaging
			// +0.002 per frame.
			particle.Speed += 0.01*(0.7 - random);
			// Example: speed 3 on a 600 px canvas at 16 ms moves 3 * 0.5 * 0.96 = 1.44 px.
			double speed = particle.Speed*(_targetCanvas.ActualHeight/1200)*fpsRatio;
			// A speed of zero would make this step infinite, so it is skipped.
			if(speed != 0)
			{
				// Counter drives sway, flicker and scale; it advances by one degree in radians
				// divided by speed, so slower flakes advance it faster.
				particle.Counter += Math.PI/(180*speed);
			}
			// Radius is the scale factor and changes by at most 0.02 per frame; squaring the
			// counter makes the change irregular.
			particle.Radius += 0.02*Math.Sin(particle.Counter*particle.Counter);
			// Per-flake opacity 0.3 to 0.7 times the fade: at fade level 100 a flake shows 0.15 to
			// 0.35.
			snowflake.Opacity = (particle.Opacity + Math.Sin(particle.Counter)*0.2)*(_currentOpacity/MaxOpacity);

			if(top < _targetCanvas.ActualHeight)
			{
				top += 0.01 + speed;
			} else
			{
				// Top becomes -15 (the flake height); it is written to Y below, replacing the
				// random Y from ResetParticle.
				top = -snowflake.Height;
				ResetParticle(particle);
			}

			var transformGroup = (TransformGroup) snowflake.RenderTransform;
			var scaleTransform = (ScaleTransform) transformGroup.Children[0];
			scaleTransform.ScaleX = particle.Radius;
			scaleTransform.ScaleY = particle.Radius;

			var rotateTransform = (RotateTransform) transformGroup.Children[1];
			// Rotation changes by 0.5 - r degrees, in (-0.5, 0.5], using the same random value as
			// the speed drift.
			rotateTransform.Angle += 0.5 - random;
			particle.Y = top;

			// Sway of up to Radius pixels per frame; modulo wraps a flake past the right edge,
			// e.g. 510 becomes 10 at width 500.
			left += particle.Radius*Math.Cos(particle.Counter);
			left %= GetCanvasWidth();
			particle.X = left;

			Canvas.SetTop(snowflake, top);
			Canvas.SetLeft(snowflake, left);
		}

		private int GetCanvasWidth()
		{
			// Never below 500, even when ActualWidth is still 0 before layout.
			return (int) Math.Max(_targetCanvas.ActualWidth, MinCanvasWidth);
		}

		/// <summary>
		/// Only acts after Stop; Hook reattaches the handler in case the fade-out already removed
		/// it.
		/// </summary>
		public void Start()
		{
			if(!_enabled)
			{
				_enabled = true;
				_targetOpacity = MaxOpacity;
				Hook();
			}
		}

		/// <summary>
		/// Only sets the fade target; frames keep running until the fade nears zero and the handler
		/// unhooks itself.
		/// </summary>
		public void Stop()
		{
			if(_enabled)
			{
				_enabled = false;
				_targetOpacity = 0;
			}
		}

		/// <summary>
		/// Per-flake state; X and Y mirror Canvas.Left and Top so resizing can rescale them without
		/// reading the element.
		/// </summary>
		private class SnowParticle
		{
			public SnowParticle()
			{
				Radius = 1;
			}

			public FrameworkElement Element { get; set; }
			public double Speed { get; set; }
			public double Radius { get; set; }
			public double Counter { get; set; }
			public double Opacity { get; set; }
			public double X { get; set; }
			public double Y { get; set; }
		}
	}
}
