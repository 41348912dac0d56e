/*
 * Provides a docked window where a spline is drawn by clicking on a canvas and stored structures
 * are toggled on and off over that canvas. Three flags drive it: the display flag chooses whether
 * structures are attached to the canvas, while the drawing and point-setting flags decide what a
 * left click does. The Draw button creates the spline and starts drawing, each left click adds a
 * point to it, and a right click ends the mode. The spline can then be cleared or copied to the
 * clipboard as text.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using System.Windows.Markup;
using System.Printing;
using System.Diagnostics;

using Leadtools;
using Leadtools.Codecs;
using DevComponents.WpfRibbon;
using DevComponents.WpfEditors;
using DevComponents.WpfDock;
#endregion

namespace MelsaFen {
	public partial class DockWindowTraceStructure : DockWindow {
		/// <summary>
		/// Structure list taken once from Structure.GetStructures when the window is built, and
		/// used by every later display toggle.
		/// </summary>
		protected List<Structure> _structures;

		#region Init/Load
		public DockWindowTraceStructure() {
			InitializeComponent();
			this.Header = "Trace Structure";
			this.Closing += new CancelSourceRoutedEventHandler(DockWindowTraceStructure_Closing);
			_structures = Structure.GetStructures;
			theCanvas.MouseLeftButtonUp += new MouseButtonEventHandler(theCanvas_MouseLeftButtonUp);
			theCanvas.MouseRightButtonUp += new MouseButtonEventHandler(theCanvas_MouseRightButtonUp);
			theCanvas.MouseLeave += new MouseEventHandler(theCanvas_MouseLeave);
			theCanvas.MouseEnter += new MouseEventHandler(theCanvas_MouseEnter);
		}
		#endregion
		void theCanvas_MouseEnter(object sender, MouseEventArgs e) {
		}
		void theCanvas_MouseLeave(object sender, MouseEventArgs e) {

		}
		/// <summary>
		/// On close, selects and focuses the first window in the parent group, then removes this
		/// window from it. The casts require the parent to be a DockWindowGroup.
		/// </summary>
		void DockWindowTraceStructure_Closing(object sender, CancelSourceRoutedEventArgs e) {
			Selector parent = (DockWindowGroup)this.Parent;
			parent.SelectedIndex = 0;
			((DockWindow)((DockWindowGroup)this.Parent).SelectedItem).FocusContent();
			ItemsControl theParent = (DockWindowGroup)this.Parent;
			theParent.Items.Remove(this);
		}

		/// <summary>
		/// Toggle: a first click attaches every structure to the canvas with markers and outlines
		/// on, and a second click detaches them all.
		/// </summary>
		private void cmdDisplayStructures_Click(object sender, RoutedEventArgs e) {
			if (DISPLAYSTRUCTURES) {
				DISPLAYSTRUCTURES = false;
				foreach (Structure aStructure in _structures) {
					aStructure.RemoveCanvas(theCanvas);
				}
				return;
			}
			DISPLAYSTRUCTURES = true;
			foreach (Structure aStructure in _structures) {
				aStructure.ShowMarkers = true;
				aStructure.ShowStructure = true;
				aStructure.SetCanvas(theCanvas);
			}
		}

		private void cmdClear_Click(object sender, RoutedEventArgs e) {

			theCanvas.Children.Remove(theSpline);
			theSpline = null;
			if (DRAWINGQUAD) {
				DRAWINGQUAD = false;
				SETTINGPOINT = false;
			}
		}

		/// <summary>
		/// Clicking Draw while drawing only leaves drawing mode. Otherwise it starts a new spline
		/// and adds it to the canvas so its points show as they are added.
		/// </summary>
		private void cmdDraw_Click(object sender, RoutedEventArgs e) {
			if (DRAWINGQUAD) {
				DRAWINGQUAD = false;
				SETTINGPOINT = false;
				return;
			}
			DRAWINGQUAD = true;
			SETTINGPOINT = false;
			theSpline = new CatmullRomSpline();

			theCanvas.Children.Add(theSpline);


		}

		/// <summary>
		/// Ends drawing mode before copying the spline's serialized text.
		/// </summary>
		private void cmdCopyPointDataToBuffer_Click(object sender, RoutedEventArgs e) {
			if (DRAWINGQUAD) {
				DRAWINGQUAD = false;
				SETTINGPOINT = false;
			}
			if (theSpline == null) { return; }
			System.Windows.Clipboard.SetText(theSpline.SerializeObject());
		}

		Point origPos;
		/// <summary>
		/// In drawing mode each click position, in canvas coordinates, goes to the spline and
		/// raises the point count. In point-setting mode the position is only written to the
		/// console.
		/// </summary>
		void theCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
			Point newpos = e.GetPosition(theCanvas);
			origPos = new Point();
			if (DRAWINGQUAD) {
				if (thepoints == 0) { origPos = newpos; }
				thepoints++;
				theSpline.AddPoint(newpos);
				return;
			}
			if (SETTINGPOINT) {
				Console.WriteLine(newpos.ToString());
			}
		}
		int thepoints;
		/// <summary>
		/// A right click ends both modes and resets the point count, so the next drawing session
		/// counts its first point again.
		/// </summary>
		void theCanvas_MouseRightButtonUp(object sender, MouseButtonEventArgs e) {
			DRAWINGQUAD = false;
			SETTINGPOINT = false;
			thepoints = 0;
		}
		bool DISPLAYSTRUCTURES = false;
		bool DRAWINGQUAD = false;
		bool SETTINGPOINT = false;
		CatmullRomSpline theSpline = null;
	}
}
