/*
 * Chooses which side and corner of a popup its base sits on, so that the popup stays inside the
 * working area of the screen that holds its placement target. Every size change of the container
 * runs CalculatePopupBasePlacement, which reads the target's screen position, tests room on all
 * four sides, resolves Auto placement to the roomiest side, and then applies either the default
 * base for that side or a custom one from SetCustomBasePlacement and PlaceTop. The result is
 * exposed through the read-only PopupBasePlacement property, and centered cases also set
 * PopupBaseHorizontalOffset. Nothing is computed unless the logical parent is an OurPopupControl
 * with a PlacementTarget.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.Client.Controls.ClientControls
{
	public class PopupContainer : ContentControl
	{
		#region Dependency Properties/Propertie Keys

		#region PopupBasePlacement

		/// <summary>
		/// Write key for the read-only placement property; only SetPopupBasePlacement uses it, and
		/// outside code sees only PopupBasePlacementProperty.
		/// </summary>
		private static readonly DependencyPropertyKey PopupBasePlacementPropertyKey;
		public static readonly DependencyProperty PopupBasePlacementProperty;

		#endregion

		#region PopupBaseVerticalOffset

		public static readonly DependencyProperty PopupBaseVerticalOffsetProperty;

		#endregion

		#region PopupBaseHorizontalOffset

		/// <summary>
		/// Written only when a centered base is chosen; other outcomes leave it at its last value.
		/// </summary>
		public static readonly DependencyProperty PopupBaseHorizontalOffsetProperty;

		#endregion

		#region PopupDisplayStyle

		public static readonly DependencyProperty PopupDisplayStyleProperty;

		#endregion

		#endregion

		#region Constructor

		/// <summary>
		/// Registers the properties once per type; PopupBasePlacement starts as BottomLeft until
		/// the first successful calculation.
		/// </summary>
		static PopupContainer()
		{
			PopupBasePlacementPropertyKey = DependencyProperty.RegisterReadOnly("PopupBasePlacement", typeof(PopupBasePosition), typeof(PopupContainer), new FrameworkPropertyMetadata(PopupBasePosition.BottomLeft));
			PopupBasePlacementProperty = PopupBasePlacementPropertyKey.DependencyProperty;

			PopupBaseVerticalOffsetProperty = DependencyProperty.Register("PopupBaseVerticalOffset", typeof(double), typeof(PopupContainer), new FrameworkPropertyMetadata(0.0));
			PopupBaseHorizontalOffsetProperty = DependencyProperty.Register("PopupBaseHorizontalOffset", typeof(double), typeof(PopupContainer), new FrameworkPropertyMetadata(0.0));

			PopupDisplayStyleProperty = DependencyProperty.Register("PopupDisplayStyle", typeof(PopupDisplayStyle), typeof(PopupContainer), new FrameworkPropertyMetadata(PopupDisplayStyle.Balloon));
			// Makes the control pick up the theme style keyed by the PopupContainer type.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PopupContainer), new FrameworkPropertyMetadata(typeof(PopupContainer)));
		}

		public PopupContainer()
			: base()
		{
			// Fit tests use ActualWidth and ActualHeight, so placement is recomputed whenever they
			// change.
			SizeChanged += new SizeChangedEventHandler(PopupContainer_SizeChanged);
		}

		#endregion

		#region Parent Popup

		/// <summary>
		/// Null unless this container is the direct logical child of an OurPopupControl; every
		/// placement method returns early in that case.
		/// </summary>
		public OurPopupControl ParentPopup
		{
			get
			{
				if (Parent == null || !(Parent is OurPopupControl))
					return null;

				return Parent as OurPopupControl;
			}
		}

		#endregion

		#region Event Handlers

		void PopupContainer_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			CalculatePopupBasePlacement();
		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// Internal so the owning popup can force a recalculation outside SizeChanged.
		/// </summary>
		internal void CalculatePopupBasePlacement()
		{
			// Any exception, such as PointToScreen on a target not connected to a presentation
			// source, is swallowed, leaving the previous placement and offset in force.
			try
			{
				if (ParentPopup == null || ParentPopup.PlacementTarget == null)
				{
					return;
				}
				// All later geometry uses the target's top-left corner in screen pixels, not its
				// centre.
				UIElement placementTargetElement = ParentPopup.PlacementTarget;
                /// We can get pretty complicated here if we wanted to.
                /// It is possible to have two, three or four screens intersect at a single point.  However, lets not get into that for now.
                /// It's extremely rare that that case will be hit.  Normal use cases presented here exhaust our needs.
                Point placementTargetRelativePoint = placementTargetElement.PointToScreen(new Point(0, 0));
                double popupWidth = this.ActualWidth;
                double popupHeight = this.ActualHeight;

                FrameworkElement anchorControl = placementTargetElement as FrameworkElement;

				// Takes the first screen whose full bounds contain that corner; later tests use
				// the smaller WorkingArea, which excludes the taskbar.
				System.Windows.Forms.Screen containingScreen = null;
				foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens)
				{
					if (screen.Bounds.ContainsPoint(placementTargetRelativePoint))
					{
						containingScreen = screen;
						break;
					}
				}

				// A corner on no screen leaves the placement unchanged.
				if (containingScreen == null)
				{
                    return;
				}
				System.Drawing.Rectangle containingScreenRectangle = containingScreen.WorkingArea;

                // Each flag tests the whole popup size measured from the target's corner in that
                // direction; e.g. working area X=0, Width=1920, target X=1700, popup width 300:
                // 2000 > 1920 so right fails, while 1400 >= 0 so left fits.
                bool canFitControlLeft = true, canFitControlTop = true, canFitControlRight = true, canFitControlBottom = true;

                if (placementTargetRelativePoint.X - popupWidth < containingScreenRectangle.X)
                    canFitControlLeft = false;
                if (placementTargetRelativePoint.X + popupWidth > containingScreenRectangle.X + containingScreenRectangle.Width)
                    canFitControlRight = false;
                if (placementTargetRelativePoint.Y - popupHeight < containingScreenRectangle.Y)
                    canFitControlTop = false;
                if (placementTargetRelativePoint.Y + popupHeight > containingScreenRectangle.Y + containingScreenRectangle.Height)
                    canFitControlBottom = false;

				// Create Popup position logic based on position it is in
				PopupPlacementPosition popupPlacement = ParentPopup.PopupPlacement;
				double leftSideFit = 0, rightSideFit = 0, topSideFit = 0, bottomSideFit = 0, maxSide = 0;
				// Auto measures the gap from each target edge to the matching working-area edge
				// and picks the largest; ties go to Left, then Top, Right, Bottom. E.g. target at
				// (100,900), 200x40, area 1920x1040: gaps 100, 1620, 900, 100, so Right.
				if (popupPlacement == PopupPlacementPosition.Auto)
				{
					leftSideFit = Math.Abs(placementTargetRelativePoint.X - containingScreenRectangle.X);
					maxSide = Math.Max(maxSide, leftSideFit);

					rightSideFit = Math.Abs((placementTargetRelativePoint.X + anchorControl.ActualWidth) - (containingScreenRectangle.X + containingScreenRectangle.Width));
					maxSide = Math.Max(maxSide, rightSideFit);

					topSideFit = Math.Abs(placementTargetRelativePoint.Y - containingScreenRectangle.Y);
					maxSide = Math.Max(maxSide, topSideFit);

					bottomSideFit = Math.Abs((placementTargetRelativePoint.Y + anchorControl.ActualHeight) - (containingScreenRectangle.Y + containingScreenRectangle.Height));
					maxSide = Math.Max(maxSide, bottomSideFit);

					if (leftSideFit == maxSide)
						popupPlacement = PopupPlacementPosition.Left;
					else if (topSideFit == maxSide)
						popupPlacement = PopupPlacementPosition.Top;
					else if (rightSideFit == maxSide)
						popupPlacement = PopupPlacementPosition.Right;
					else if (bottomSideFit == maxSide)
						popupPlacement = PopupPlacementPosition.Bottom;

					// Snap this popup to the designated side
					ParentPopup.SetAnchorPosition(popupPlacement);
				}

				// With room everywhere the side's default base is used; otherwise the fit flags
				// choose the base.
				if (canFitControlLeft && canFitControlRight && canFitControlTop && canFitControlBottom)
					SetDefaultBasePlacement(popupPlacement);
				else
					SetCustomBasePlacement(canFitControlLeft, canFitControlTop, canFitControlRight, canFitControlBottom, placementTargetRelativePoint, containingScreen, anchorControl, popupPlacement);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Turns the fit flags and the chosen side into a base position; the Top case is handed to
		/// PlaceTop.
		/// </summary>
		private void SetCustomBasePlacement(bool doesFitLeft, bool doesFitTop, bool doesFitRight, bool doesFitBottom, Point relativePoint, System.Windows.Forms.Screen containingScreen, FrameworkElement anchorControl, PopupPlacementPosition popupPlacement)
		{
			if (ParentPopup == null || anchorControl == null)
				return;

			// Before the anchor is arranged ActualWidth and ActualHeight are 0, so its measured
			// DesiredSize is used instead.
			double anchorControlWidth = (anchorControl.ActualWidth == 0) ? anchorControl.DesiredSize.Width : anchorControl.ActualWidth;
			double anchorControlHeight = (anchorControl.ActualHeight == 0) ? anchorControl.DesiredSize.Height : anchorControl.ActualHeight;
			System.Drawing.Rectangle containingScreenRectangle = containingScreen.WorkingArea;

			// Midpoint of the on-screen part of the anchor; e.g. X=1700, width 200, area right
			// edge 1920: min(1900,1920)=1900, so 1700+100=1800; with X=1800 the right edge is
			// clipped to 1920, giving 1860.
			double anchorControlMidpointX = relativePoint.X + ((Math.Min(relativePoint.X + anchorControlWidth, containingScreenRectangle.X + containingScreenRectangle.Width) - relativePoint.X) / 2);
            double offSetScreenValue, right, offSetScreenValue2, right2;

			switch (popupPlacement)
			{
			// Side placement switches base corner by which directions fail; both failing gives
			// LeftBottom.
			case PopupPlacementPosition.Left:
				if (doesFitLeft)
				{
					if (doesFitBottom)
						SetDefaultBasePlacement(popupPlacement);
					else
						SetPopupBasePlacement(PopupBasePosition.RightBottom);
				}
				else
				{
					if (doesFitBottom)
						SetPopupBasePlacement(PopupBasePosition.LeftTop);
					else
						SetPopupBasePlacement(PopupBasePosition.LeftBottom);
				}
				break;
			case PopupPlacementPosition.Top:
				PlaceTop(doesFitTop, doesFitRight, relativePoint, containingScreen, anchorControl, anchorControlWidth, anchorControlMidpointX);
				break;
			case PopupPlacementPosition.Right:
				if (doesFitRight)
				{
					if (doesFitBottom)
						SetDefaultBasePlacement(popupPlacement);
					else
						SetPopupBasePlacement(PopupBasePosition.LeftBottom);
				}
				else
				{
					if (doesFitBottom)
						SetPopupBasePlacement(PopupBasePosition.RightTop);
					else
						SetPopupBasePlacement(PopupBasePosition.RightBottom);
				}
				break;
			case PopupPlacementPosition.Bottom:
				// Below the target: vertical fit picks Top or Bottom bases, horizontal fit picks
				// the corner or centre.
				if (doesFitBottom)
				{
					if (doesFitRight)
						SetDefaultBasePlacement(popupPlacement);
					else
					{
						// An anchor wider than the popup always gets the right-hand corner.
						if (anchorControl == null || anchorControlWidth > ActualWidth)
						{
							SetPopupBasePlacement(PopupBasePosition.TopRight);
							return;
						}
						// Left edge the popup would have if pushed flush against the working
						// area's right edge.
						offSetScreenValue = containingScreenRectangle.X + containingScreenRectangle.Width - ActualWidth;
						right = containingScreenRectangle.X + containingScreenRectangle.Width;
						// E.g. area right 1920, popup 300 gives 1620; an anchor spanning 1800 to
						// 1950 contains 1920, so TopRight; an anchor spanning 1700 to 1900
						// contains neither, so the centred branch runs.
						if (relativePoint.X <= offSetScreenValue && offSetScreenValue <= relativePoint.X + anchorControlWidth)
							SetPopupBasePlacement(PopupBasePosition.TopLeft);
						else if (relativePoint.X <= right && right <= relativePoint.X + anchorControlWidth)
							SetPopupBasePlacement(PopupBasePosition.TopRight);
						else
						{
							// Distance from the flush-right left edge to the anchor midpoint; for
							// the 1700 to 1900 anchor, 1800 - 1620 = 180.
							PopupBaseHorizontalOffset = anchorControlMidpointX - offSetScreenValue;
							SetPopupBasePlacement(PopupBasePosition.TopCenter);
						}
					}
				}
				else
				{
					// The same corner tests as above, with Bottom bases because the popup does not
					// fit below.
					if (doesFitRight)
						SetPopupBasePlacement(PopupBasePosition.BottomLeft);
					else
					{
						if (anchorControl == null || anchorControlWidth > ActualWidth)
						{
							SetPopupBasePlacement(PopupBasePosition.BottomRight);
							return;
						}
						offSetScreenValue2 = containingScreenRectangle.X + containingScreenRectangle.Width - ActualWidth;
						right2 = containingScreenRectangle.X + containingScreenRectangle.Width;
						if (relativePoint.X <= offSetScreenValue2 && offSetScreenValue2 <= relativePoint.X + anchorControlWidth)
							SetPopupBasePlacement(PopupBasePosition.BottomLeft);
						else if (relativePoint.X <= right2 && right2 <= relativePoint.X + anchorControlWidth)
							SetPopupBasePlacement(PopupBasePosition.BottomRight);
						else
						{
							PopupBaseHorizontalOffset = anchorControlMidpointX - offSetScreenValue2;
							SetPopupBasePlacement(PopupBasePosition.BottomCenter);
						}
					}
				}
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Same flush-right tests as the Bottom case with Top and Bottom bases swapped; only the
		/// top and right flags matter.
		/// </summary>
		private void PlaceTop(bool doesFitTop, bool doesFitRight, Point relativePoint, System.Windows.Forms.Screen containingScreen, FrameworkElement anchorControl, double anchorControlWidth, double anchorControlMidpointX)
		{
			System.Drawing.Rectangle containingScreenRectangle = containingScreen.WorkingArea;
			double offSetScreenValue, right;
            double offSetScreenValue2, right2;

			if (doesFitTop)
			{
				// This overload reads the parent's PopupPlacement rather than a resolved side.
				if (doesFitRight)
					SetDefaultBasePlacement();
				else
				{
					if (anchorControl == null || anchorControlWidth > ActualWidth)
					{
						SetPopupBasePlacement(PopupBasePosition.BottomRight);
						return;
					}
					offSetScreenValue = containingScreenRectangle.X + containingScreenRectangle.Width - ActualWidth;
					right = containingScreenRectangle.X + containingScreenRectangle.Width;
					if (relativePoint.X <= offSetScreenValue && offSetScreenValue <= relativePoint.X + anchorControlWidth)
						SetPopupBasePlacement(PopupBasePosition.BottomLeft);
					else if (relativePoint.X <= right && right <= relativePoint.X + anchorControlWidth)
						SetPopupBasePlacement(PopupBasePosition.BottomRight);
					else
					{
						PopupBaseHorizontalOffset = anchorControlMidpointX - offSetScreenValue;
						SetPopupBasePlacement(PopupBasePosition.BottomCenter);
					}
				}
			}
			else
			{
				if (doesFitRight)
					SetPopupBasePlacement(PopupBasePosition.TopLeft);
				else
				{
					if (anchorControl == null || anchorControlWidth > ActualWidth)
					{
						SetPopupBasePlacement(PopupBasePosition.TopRight);
						return;
					}
					offSetScreenValue2 = containingScreenRectangle.X + containingScreenRectangle.Width - ActualWidth;
					right2 = containingScreenRectangle.X + containingScreenRectangle.Width;
					if (relativePoint.X <= offSetScreenValue2 && offSetScreenValue2 <= relativePoint.X + anchorControlWidth)
						SetPopupBasePlacement(PopupBasePosition.TopLeft);
					else if (relativePoint.X <= right2 && right2 <= relativePoint.X + anchorControlWidth)
						SetPopupBasePlacement(PopupBasePosition.TopRight);
					else
					{
						PopupBaseHorizontalOffset = anchorControlMidpointX - offSetScreenValue2;
						SetPopupBasePlacement(PopupBasePosition.TopCenter);
					}
				}
			}
		}

		/// <summary>
		/// Does nothing without a parent popup.
		/// </summary>
		public void SetDefaultBasePlacement()
		{
			if (ParentPopup == null)
				return;
			SetDefaultBasePlacement(ParentPopup.PopupPlacement);
		}

		/// <summary>
		/// Maps a side to a base on the facing edge, e.g. Top gives BottomLeft; Auto and any other
		/// value leave the placement unchanged.
		/// </summary>
		public void SetDefaultBasePlacement(PopupPlacementPosition popupPostion)
		{
			switch (popupPostion)
			{
			case PopupPlacementPosition.Left:
				SetPopupBasePlacement(PopupBasePosition.RightTop);
				break;
			case PopupPlacementPosition.Top:
				SetPopupBasePlacement(PopupBasePosition.BottomLeft);
				break;
			case PopupPlacementPosition.Right:
				SetPopupBasePlacement(PopupBasePosition.LeftTop);
				break;
			case PopupPlacementPosition.Bottom:
				SetPopupBasePlacement(PopupBasePosition.TopLeft);
				break;
			}
		}

		#endregion

		#region Properties

		#region PopupBasePlacement

		public PopupBasePosition PopupBasePlacement
		{
			get { return (PopupBasePosition)GetValue(PopupBasePlacementProperty); }
		}

		/// <summary>
		/// Protected so only this class and subclasses can change the read-only property.
		/// </summary>
		protected void SetPopupBasePlacement(PopupBasePosition value)
		{
			SetValue(PopupBasePlacementPropertyKey, value);
		}

		#endregion

		#region PopupBaseVerticalOffset

		public double PopupBaseVerticalOffset
		{
			get { return (double)GetValue(PopupBaseVerticalOffsetProperty); }
			set { SetValue(PopupBaseVerticalOffsetProperty, value); }
		}

		#endregion

		#region PopupBaseHorizontalOffset

		public double PopupBaseHorizontalOffset
		{
			get { return (double)GetValue(PopupBaseHorizontalOffsetProperty); }
			set { SetValue(PopupBaseHorizontalOffsetProperty, value); }
		}

		#endregion

		#region PopupDisplayStyle

		public PopupDisplayStyle PopupDisplayStyle
		{
			get { return (PopupDisplayStyle)GetValue(PopupDisplayStyleProperty); }
			set { SetValue(PopupDisplayStyleProperty, value); }
		}

		#endregion
		#endregion
	}
}
