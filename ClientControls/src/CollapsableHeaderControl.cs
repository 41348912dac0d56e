/*
 * A WPF headered content control whose content area can collapse sideways and reopen for a while
 * when the mouse hovers or a drag passes over it. Changing IsCollapsed, either directly or through
 * the class-wide ToggleCollapsedState routed command, saves or restores the explicit Width. It
 * then animates the ScaleX of one ScaleTransform that OnApplyTemplate puts on the template part
 * PART_ContentContainer, and raises CollapsedStateChanged. Mouse and drag enter/leave run the same
 * animation choice again. Setting HeaderImageSource can replace Header with an Image.
 */
namespace Dorvolor.Client.Controls.ClientControls
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Media;
	using System.Windows.Media.Animation;
	using System.Windows.Media.Imaging;

	using global::Dorvolor.DataTypes.EventArguments;
	using global::Dorvolor.DataTypes.ExtensionMethods;

	#region CollapsableHeaderControl Class

	public class CollapsableHeaderControl : HeaderedContentControl
	{
		#region Dependency Properties Definitions

		#region HeaderImage Dependency Property

		/// <summary>
		/// Dependency property that handles the HeaderImage.
		/// </summary>
		public static readonly DependencyProperty HeaderImageProperty =
				DependencyProperty.Register("HeaderImage", typeof(object), typeof(CollapsableHeaderControl), new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Returns and sets the HeaderImage.
		/// </summary>
		public object HeaderImage
		{
			get { return GetValue(HeaderImageProperty); }
			set { SetValue(HeaderImageProperty, value); }
		}

		#endregion

		#region HeaderImageSource Dependency Property

		/// <summary>
		/// Dependency property that handles the HeaderImageSource.
		/// </summary>
		public static readonly DependencyProperty HeaderImageSourceProperty =
				DependencyProperty.Register("HeaderImageSource", typeof(string), typeof(CollapsableHeaderControl),
				new FrameworkPropertyMetadata(string.Empty, OnHeaderImageSourceChanged));

		/// <summary>
		/// Returns and sets the HeaderImageSource.
		/// </summary>
		public string HeaderImageSource
		{
			get { return (string)GetValue(HeaderImageSourceProperty); }
			set { SetValue(HeaderImageSourceProperty, value); }
		}

		/// <summary>
		/// Registered only on this type's property, so d is this control; forwards to the
		/// overridable instance handler.
		/// </summary>
		private static void OnHeaderImageSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as CollapsableHeaderControl).OnHeaderImageSourceChanged(e);
		}

		#endregion

		#region HeaderBackground Dependency Property

		/// <summary>
		/// Dependency property that handles the HeaderBackground.
		/// </summary>
		public static readonly DependencyProperty HeaderBackgroundProperty =
				DependencyProperty.Register("HeaderBackground", typeof(Brush), typeof(CollapsableHeaderControl),
				new FrameworkPropertyMetadata(SystemColors.ActiveCaptionBrush));

		/// <summary>
		/// Returns and sets the HeaderBackground.
		/// </summary>
		public Brush HeaderBackground
		{
			get { return (Brush)GetValue(HeaderBackgroundProperty); }
			set { SetValue(HeaderBackgroundProperty, value); }
		}

		#endregion

		#region CollapsedHeaderAlignment Dependency Property

		/// <summary>
		/// Dependency property that handles the alignment of the header when it is collapsed.
		/// </summary>
		public static readonly DependencyProperty CollapsedHeaderAlignmentProperty =
				DependencyProperty.Register("CollapsedHeaderAlignment", typeof(Dock), typeof(CollapsableHeaderControl),
			new FrameworkPropertyMetadata(Dock.Right, OnCollapsedHeaderAlignmentChanged));

		/// <summary>
		/// Returns and sets the CollapsedHeaderAlignment.
		/// </summary>
		public Dock CollapsedHeaderAlignment
		{
			get { return (Dock)GetValue(CollapsedHeaderAlignmentProperty); }
			set { SetValue(CollapsedHeaderAlignmentProperty, value); }
		}

		private static void OnCollapsedHeaderAlignmentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as CollapsableHeaderControl).OnCollapsedHeaderAlignmentChanged(e);
		}

		#endregion

		#region ToggleCollapsedStateCommand Dependency Property

		/// <summary>
		/// Assigned once in the static constructor; the same command object serves every instance.
		/// </summary>
		private static RoutedCommand _toggleCollapsedStateCommand = null;

		/// <summary>
		/// Returns the ToggleCollapsedStateCommand.
		/// </summary>
		public static RoutedCommand ToggleCollapsedStateCommand
		{
			get { return _toggleCollapsedStateCommand; }
		}

		/// <summary>
		/// When the target is not this control, CanExecute is left at its default of false.
		/// </summary>
		private static void OnQueryToggleCollapsedStateCommand(object target, CanExecuteRoutedEventArgs args)
		{
			CollapsableHeaderControl control = target as CollapsableHeaderControl;

			if (control == null)
			{
				return;
			}

			// Derived classes can override the virtual check to disable toggling; the base version
			// returns true.
			args.CanExecute = control.CanToggleCollapsedStateCommandExecute(args);
		}

		private static void OnExecuteToggleCollapsedStateCommand(object target, ExecutedRoutedEventArgs args)
		{
			CollapsableHeaderControl control = target as CollapsableHeaderControl;

			if (control == null)
			{
				return;
			}

			control.OnToggleCollapsedStateCommandExecute(target, args);
		}

		#endregion

		#region IsCollapsed Dependency Property

		/// <summary>
		/// Dependency property that handles the IsCollapsed state.
		/// </summary>
		public static readonly DependencyProperty IsCollapsedProperty =
				DependencyProperty.Register("IsCollapsed", typeof(bool), typeof(CollapsableHeaderControl),
				new FrameworkPropertyMetadata(false, OnIsCollapsedChanged));

		/// <summary>
		/// Returns and sets the IsCollapsed state.
		/// </summary>
		public bool IsCollapsed
		{
			get { return (bool)GetValue(IsCollapsedProperty); }
			set { SetValue(IsCollapsedProperty, value); }
		}

		private static void OnIsCollapsedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as CollapsableHeaderControl).OnIsCollapsedChanged(e);
		}

		#endregion

		#endregion

		#region Constructor

		/// <summary>
		/// The default style key lets the theme style supply the template with
		/// PART_ContentContainer, and the class command binding makes every instance handle the
		/// toggle command without its own binding.
		/// </summary>
		static CollapsableHeaderControl()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CollapsableHeaderControl), 
				new FrameworkPropertyMetadata(typeof(CollapsableHeaderControl)));

			_toggleCollapsedStateCommand = new RoutedCommand("ToggleCollapsedState", typeof(CollapsableHeaderControl));

			CommandManager.RegisterClassCommandBinding(typeof(CollapsableHeaderControl), new CommandBinding(ToggleCollapsedStateCommand, 
				OnExecuteToggleCollapsedStateCommand, OnQueryToggleCollapsedStateCommand));
		}

		/// <summary>
		/// Animations are built here, before any template is applied, so StartAnimation can use
		/// them once a template exists.
		/// </summary>
		public CollapsableHeaderControl()
		{
			SetupAnimations();
		}

		/// <summary>
		/// The flag makes StartAnimation expand a collapsed control while something is dragged over
		/// it.
		/// </summary>
		protected override void OnDragEnter(DragEventArgs e)
		{
			base.OnDragEnter(e);

			_draggedOver = true;

			StartAnimation();
		}

		protected override void OnDragLeave(DragEventArgs e)
		{
			base.OnDragLeave(e);

			_draggedOver = false;

			StartAnimation();
		}

		#endregion

		#region Others Event Definitions

		#region CollapsedStateChanged Event

		/// <summary>
		/// Backing delegate for the custom add/remove accessors below; null when no handler is
		/// attached.
		/// </summary>
		private EventHandler<EventArgs<bool>> _collapsedStateChanged;

		/// <summary>
		/// Defines an event that is called when the collapsed state of this control changes.
		/// </summary>
		public event EventHandler<EventArgs<bool>> CollapsedStateChanged
		{
			// Lock-free add: combine with the current value and CompareExchange it in. If another
			// thread changed the field meanwhile, the returned value differs from the one read,
			// and the loop retries with that newer value.
			add
			{
				EventHandler<EventArgs<bool>> actualHandler, newHandler = _collapsedStateChanged;

				do
				{
					actualHandler = newHandler;
					EventHandler<EventArgs<bool>> combination = (EventHandler<EventArgs<bool>>)Delegate.Combine(actualHandler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref _collapsedStateChanged,
						combination, actualHandler);
				}
				while (actualHandler != newHandler);
			}

			remove
			{
				EventHandler<EventArgs<bool>> actualHandler, newHandler = _collapsedStateChanged;

				do
				{
					actualHandler = newHandler;
					// Delegate.Remove returns the delegate unchanged when the handler was never
					// added, so removing an unknown handler is harmless.
					EventHandler<EventArgs<bool>> removal = (EventHandler<EventArgs<bool>>)Delegate.Remove(actualHandler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref _collapsedStateChanged,
						removal, actualHandler);
				}
				while (actualHandler != newHandler);
			}
		}

		#endregion

		#endregion


		/// <summary>
		/// Empty hook for derived classes; the alignment value is otherwise used only by the
		/// template, if at all.
		/// </summary>
		protected virtual void OnCollapsedHeaderAlignmentChanged(DependencyPropertyChangedEventArgs e)
		{

		}

		protected virtual void OnHeaderImageSourceChanged(DependencyPropertyChangedEventArgs e)
		{
			SetHeaderImage();
		}

		/// <summary>
		/// Order matters: the width is saved or cleared before the animation starts, and handlers
		/// run last, so they see the final IsCollapsed value.
		/// </summary>
		protected virtual void OnIsCollapsedChanged(DependencyPropertyChangedEventArgs e)
		{
			UpdateExpandedWidth();

			StartAnimation();

			RaiseOnCollapsedChangedEvent();
		}

		protected virtual void OnToggleCollapsedStateCommandExecute(object target, ExecutedRoutedEventArgs args)
		{
			// Setting the property fires OnIsCollapsedChanged, which does the width, animation and
			// event work.
			IsCollapsed = !IsCollapsed;
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// The template must contain an element named PART_ContentContainer, otherwise the next
			// line fails.
			var contentContainer = (FrameworkElement)Template.FindName("PART_ContentContainer", this);

			// A layout transform, unlike a render transform, feeds the scaled width into layout,
			// so ScaleX 0 shrinks the control's footprint to the header.
			contentContainer.LayoutTransform = _transform;

			// Applies the width rule for an IsCollapsed value set before the template arrived.
			UpdateExpandedWidth();
		}

		protected override void OnMouseEnter(MouseEventArgs e)
		{
			base.OnMouseEnter(e);

			StartAnimation();
		}

		protected override void OnMouseLeave(MouseEventArgs e)
		{
			base.OnMouseLeave(e);

			StartAnimation();
		}

		protected virtual bool CanToggleCollapsedStateCommandExecute(CanExecuteRoutedEventArgs args)
		{
			return true;
		}

		private void RaiseOnCollapsedChangedEvent()
		{
			if (_collapsedStateChanged != null)
			{
				// The payload is the new collapsed state.
				_collapsedStateChanged(this, new EventArgs<bool>(IsCollapsed));
			}
		}

		private void SetHeaderImage()
		{
			// Skips when an explicit HeaderImage is set or when the source string has no content
			// according to HasContent.
			if ((HeaderImage != null) || !HeaderImageSource.HasContent())
			{
				return;
			}

			try
			{
				// RelativeOrAbsolute accepts both URI forms. A malformed string or a failed image
				// load throws here or on the next line, and the catch below leaves Header
				// unchanged.
				var source = new Uri(HeaderImageSource, UriKind.RelativeOrAbsolute);
				var image = new BitmapImage(source);

				// Replaces whatever Header held before.
				Header = new Image
				{
					Source = image
				};
			}
			catch (Exception)
			{
				// Do nothing, just don't set the image
			}
		}

		private void SetupAnimations()
		{
			// Neither animation sets From, so each starts at the current ScaleX; reversing halfway
			// through a 400 ms run continues smoothly from the current scale.
			_collapsedAnimation = new DoubleAnimation(0, new Duration(TimeSpan.FromMilliseconds(400)))
			{
				AccelerationRatio = 0.3
			};

			_expandedAnimation = new DoubleAnimation(1, new Duration(TimeSpan.FromMilliseconds(400)))
			{
				AccelerationRatio = 0.3
			};
		}

		private void StartAnimation()
		{
			if (_transform == null)
			{
				return;
			}

			// Collapsed but hovered or dragged over: expand for now and consume the drag flag. For
			// example, when the mouse leaves a collapsed control, IsMouseOver is false, so ScaleX
			// animates back to 0.
			if (this.IsCollapsed)
			{
				if (this.IsMouseOver || _draggedOver)
				{
					_draggedOver = false;
					_transform.BeginAnimation(ScaleTransform.ScaleXProperty, _expandedAnimation);

					return;
				}
			}

			// Otherwise ScaleX goes to the value matching the state: 0 when collapsed, 1 when
			// expanded.
			if (IsCollapsed)
			{
				_transform.BeginAnimation(ScaleTransform.ScaleXProperty, _collapsedAnimation);
			}
			else
			{
				_transform.BeginAnimation(ScaleTransform.ScaleXProperty, _expandedAnimation);
			}
		}

		private void UpdateExpandedWidth()
		{
			// Collapsing stores an explicit Width and then clears it, so the control sizes to its
			// header plus the scaled content. For example, Width 300 is saved and becomes NaN, and
			// expanding restores 300 and clears the saved value. If the Width was auto (NaN),
			// nothing is saved and it stays auto.
			if (IsCollapsed)
			{
				if (!double.IsNaN(this.Width))
					_expandedWidth = this.Width;
				this.Width = double.NaN;
			}
			else
			{
				if (_expandedWidth.HasValue)
				{
					this.Width = _expandedWidth.Value;
					_expandedWidth = null;
				}
			}
		}

		/// <summary>
		/// Explicit width held while collapsed; null when none was set or after it has been
		/// restored.
		/// </summary>
		private double? _expandedWidth = null;
		/// <summary>
		/// Starts at scale 1, so a control that has not been collapsed shows its content before any
		/// animation runs.
		/// </summary>
		private ScaleTransform _transform = new ScaleTransform(1, 1);
		private DoubleAnimation _collapsedAnimation;
		private DoubleAnimation _expandedAnimation;
		/// <summary>
		/// Set on drag enter and cleared on drag leave or when consumed by StartAnimation.
		/// </summary>
		private bool _draggedOver;

	}

	#endregion

}
