/*
 * Plays a video file from the application folder and keeps a position slider in step with it. A
 * timer is started once the media has opened and copies the playback position into the slider.
 * Clicking the video toggles play and pause, and a PauseImage overlay marks the paused state.
 * Releasing the mouse seeks to the slider's value. When the window closes, the timer is stopped
 * and unhooked.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using VRFSelector.Common;
using VRFSelector.ViewModel.Model;

namespace VRFSelector.View.Dialog
{
	/// <summary>
	/// WinPipeDirect.xaml 的交互逻辑
	/// </summary>
	public partial class WinPipeDirect : BaseWindow
	{
		DispatcherTimer timer = new DispatcherTimer();

		public WinPipeDirect()
		{
			this.InitializeComponent();
			LanguageHelper.GetElement(this);
			// The path is relative to the application's base directory, so the file must ship
			// beside the executable.
			string url = AppDomain.CurrentDomain.BaseDirectory + @"Resourse\Audio\test.mp4";
			MediaPlayer.Source = new Uri(url);
			// Stopping and unhooking the timer ensures no further ticks read the player after the
			// window has closed.
			this.Closed += (s, args) =>
			{
				timer.Stop();
				timer.Tick -= timer_tick;
			};
		}

		private void MediaPlayer_MediaOpened(object sender, RoutedEventArgs e)
		{

			// The maximum is set in milliseconds so that the slider value and the playback
			// position use the same scale.
			sliderPosition.Maximum = MediaPlayer.NaturalDuration.TimeSpan.TotalMilliseconds;
			timer.Tick += new EventHandler(timer_tick);
			// A 5 ms interval keeps the slider visually smooth during playback.
			timer.Interval = new TimeSpan(0, 0, 0, 0, 5);
			timer.Start();
		}

		private void timer_tick(object sender, EventArgs e)
		{
			sliderPosition.Value = MediaPlayer.Position.TotalMilliseconds;
		}

		private void MediaPlayer_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// The timer stops while the button is held so that ticks do not overwrite the slider
			// position being chosen.
			timer.Stop();
		}
		private void MediaPlayer_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Seeks to the slider's millisecond value and then resumes or stays paused according
			// to the overlay, so seeking does not change the play state.
			MediaPlayer.Position = new TimeSpan(0, 0, 0, 0, (int)sliderPosition.Value);
			timer.Start();
			if (PauseImage.Visibility == Visibility.Visible)
			{
				MediaPlayer.Pause();
			}
			else if (PauseImage.Visibility == Visibility.Collapsed)
			{
				MediaPlayer.Play();
			}
		}

		private void MediaPlayer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (PauseImage.Visibility == Visibility.Visible)
			{
				MediaPlayer.Play();
				PauseImage.Visibility = Visibility.Collapsed;
			}
			else
			{
				MediaPlayer.Pause();
				PauseImage.Visibility = Visibility.Visible;
			}
		}

		private void PauseImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			MediaPlayer.Play();
			PauseImage.Visibility = Visibility.Collapsed;
		}

		private void MediaPlayer_MediaEnded(object sender, RoutedEventArgs e)
		{
			// Showing the overlay on end means the next click on the video or the overlay starts
			// playback again.
			PauseImage.Visibility = Visibility.Visible;
			MediaPlayer.Stop();
		}

	}
}
