/*
 * Shows ownerless Win32 message boxes by calling user32 MessageBox directly, needing no WPF
 * window.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace Launcher
{
	[PublicAPI]
	public static class LowLevelMessageBox
	{
		[DllImport("user32.dll", EntryPoint = "MessageBox")]
		private static extern int MessageBox(IntPtr hWnd, string text, string caption, uint type);

		/// <summary>
		/// Flags combine by bitwise OR; since the OK button style is zero, an icon flag alone gives
		/// an OK-only box.
		/// </summary>
		private const uint MB_OK = 0;
		private const uint MB_ICONWARNING = 48;
		private const uint MB_ICONERROR = 16;

		public static void ShowError(string message)
		{
			MessageBox(IntPtr.Zero, message, "Error", MB_ICONERROR);
		}

		public static void ShowWarning(string message)
		{
			MessageBox(IntPtr.Zero, message, "Warning", MB_ICONWARNING);
		}
	}
}
