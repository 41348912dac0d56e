/*
 * Picks a color from anywhere on screen. GetColor sizes a capture window to the union of all
 * monitor bounds, captures the mouse, shows a pen cursor, and blocks in ShowDialog. A click
 * minimizes the window, queues a background-priority screenshot of that whole area, stores the
 * pixel under the click in Color, and closes the window. Closing removes the click handler and
 * releases the capture and cursor.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Point = System.Windows.Point;
using Color = System.Windows.Media.Color;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class EyedropColorPicker
    {
        /// <summary>
        /// Holds the union of screen bounds. It starts as an empty rectangle at the origin and is
        /// kept between calls, so the union always includes (0,0).
        /// </summary>
        private System.Drawing.Rectangle fullscreenSize = new System.Drawing.Rectangle();
        public Color? Color = null;

        public EyedropColorPicker() { }

        public Color? GetColor()
        {
            EyedropColorPickerMouseCaptureWindow wndw = new EyedropColorPickerMouseCaptureWindow();

            // Expand the bounds of the window to cover all screens
            int top, left, right, bottom;

            // Example: a 1920x1080 primary at (0,0) and a 1280x1024 monitor at (-1280,0) give left
            // -1280, top 0, right 1920 and bottom 1080, a 3200x1080 rectangle.
            foreach (Screen screen in Screen.AllScreens)
            {
                top = fullscreenSize.Top;
                left = fullscreenSize.Left;
                right = fullscreenSize.Right;
                bottom = fullscreenSize.Bottom;

                if (fullscreenSize.Top > screen.Bounds.Top)
                    top = screen.Bounds.Top;

                if (fullscreenSize.Left > screen.Bounds.Left)
                    left = screen.Bounds.Left;

                if (fullscreenSize.Right < screen.Bounds.Right)
                    right = screen.Bounds.Right;

                if (fullscreenSize.Bottom < screen.Bounds.Bottom)
                    bottom = screen.Bounds.Bottom;

                fullscreenSize.Location = new System.Drawing.Point(left, top);
                fullscreenSize.Size = new System.Drawing.Size(right - left, bottom - top);
            }

            wndw.Left = fullscreenSize.Left;
            wndw.Top = fullscreenSize.Top;
            wndw.Width = fullscreenSize.Width;
            wndw.Height = fullscreenSize.Height;

            wndw.Closing += new System.ComponentModel.CancelEventHandler(captureWindow_Closing);
            // Capturing the mouse routes clicks to this window; the Closing handler releases the
            // capture.
            Mouse.Capture(wndw);
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Pen;
            wndw.MouseDown += new MouseButtonEventHandler(captureWindow_MouseDown);
            // ShowDialog returns once the window closes. Color is cleared first, so closing
            // without a pick returns null.
            Color = null;
            wndw.ShowDialog();
            return Color;
        }

        /// <summary>
        /// Runs on every close, whether after a pick or after Escape, so the cursor override and
        /// the mouse capture are undone on both paths.
        /// </summary>
        void captureWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Window window = (Window)sender;
            window.MouseDown -= new MouseButtonEventHandler(captureWindow_MouseDown);
            Mouse.Capture(null);
            Mouse.OverrideCursor = null;
        }

        void captureWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marked handled so the click is not routed further.
            e.Handled = true;

            Window window = (Window)sender;
            Point mousePos = window.PointToScreen(e.GetPosition(window));

            // The window is minimized synchronously first. The screenshot is queued at Background
            // priority so it runs after higher-priority dispatcher work, such as rendering the
            // minimized state.
            window.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => { window.WindowState = System.Windows.WindowState.Minimized; }));
            window.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                Bitmap screenshot = new Bitmap(fullscreenSize.Width, fullscreenSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                System.Drawing.Graphics graph = System.Drawing.Graphics.FromImage(screenshot);
                graph.CopyFromScreen(fullscreenSize.Left, fullscreenSize.Top, 0, 0, new System.Drawing.Size(fullscreenSize.Width, fullscreenSize.Height), CopyPixelOperation.SourceCopy);
                graph.Dispose();

                // The click position is in screen pixels, so it is offset by the screenshot's
                // origin to index the bitmap.
                System.Drawing.Color systemColor = screenshot.GetPixel((int)mousePos.X - fullscreenSize.Left, (int)mousePos.Y - fullscreenSize.Top);
                // Copies the ARGB channels into a WPF color. This is the value GetColor returns
                // once the window has closed.
                Color = new Color() { A = systemColor.A, R = systemColor.R, G = systemColor.G, B = systemColor.B };

                window.Close();
            }));
        }

    }
}
