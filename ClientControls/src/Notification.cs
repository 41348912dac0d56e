/*
 * Shows toasts in one shared ToastNotificationWindow that runs on its own STA thread with a
 * dispatcher loop. The window is created on the first Show and reused until it closes. Show
 * records the caller's dispatcher, so a click runs ClickAction back on that thread, or on the
 * thread pool when the caller has no dispatcher.
 */
using System;
using System.Threading;
using System.Windows.Threading;
using System.ComponentModel;
using Dorvolor.Client.Controls.ClientControls.Annotations;
using System.Collections.ObjectModel;

namespace Dorvolor.Client.Controls.ClientControls
{
  public class Notification : INotifyPropertyChanged
  {
    /// <summary>
    /// A null value means the next Show must start a new window thread.
    /// </summary>
    private static ToastNotificationWindow _notificationWindow;
    private static readonly object _windowLock = new object();

    private byte[] _imageBytes;
    private string _message;
    private string _imageUrl;
    private string _title;
    public byte[] ImageBytes
    {
      get { return _imageBytes; }
      set
      {
        _imageBytes = value;
        OnPropertyChanged(() => ImageBytes);
      }
    }

    
    public string Message
    {
      get { return _message; }
      set
      {
        _message = value;
        OnPropertyChanged(() => Message);
      }
    }

    public string ImageUrl
    {
      get { return _imageUrl; }
      set
      {
        _imageUrl = value;
        OnPropertyChanged(() => ImageUrl);
      }
    }

    public string Title
    {
      get { return _title; }
      set
      {
        _title = value;
        OnPropertyChanged(() => Title);
      }
    }

    public virtual Action ClickAction { get; set; }

    static void DispatchedNotificationWindow_Closed(object sender, EventArgs e)
    {
      if (_notificationWindow == null)
        return;

      _notificationWindow.Closed -= NotificationWindow_Closed;
      // Shutting down at Background priority lets work already queued on the window's dispatcher
      // finish before Dispatcher.Run returns and the thread ends.
      _notificationWindow.Dispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
      _notificationWindow = null;
    }

    static void NotificationWindow_Closed(object sender, EventArgs e)
    {
      if (_notificationWindow == null)
        return;

      _notificationWindow.Closed -= NotificationWindow_Closed;
      _notificationWindow = null;
    }

    public static void Show(Notification notification)
    {
      // Dispatcher.FromThread returns null for a thread without a dispatcher, such as a
      // thread-pool thread, and InvokeClickAction then uses the thread pool.
      notification.CallingThread = Dispatcher.FromThread(Thread.CurrentThread);

      ToastNotificationWindow window;
      lock (_windowLock)
      {
        window = _notificationWindow;
        if (window == null)
        {
          // Show blocks until the new thread has created the window. The lock is held throughout,
          // so a concurrent caller finds the stored window instead of starting another thread.
          using (var windowCreated = new ManualResetEvent(false))
          {
            Thread notificationThread = new Thread(() =>
            {
              SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(Dispatcher.CurrentDispatcher));

              try
              {
                Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
                {
                  _notificationWindow = new ToastNotificationWindow();
                  _notificationWindow.Closed += DispatchedNotificationWindow_Closed;
                  _notificationWindow.ShowNotification(notification);
                }));
              }
              finally
              {
                // Set in finally so the waiting caller is released even if window creation throws.
                windowCreated.Set();
              }

              // Runs the message loop that keeps the window alive. It returns only once the
              // dispatcher is shut down.
              Dispatcher.Run();
            });

            notificationThread.SetApartmentState(ApartmentState.STA);
            notificationThread.IsBackground = true;
            notificationThread.Start();
            windowCreated.WaitOne();
          }
        }
      }

      // window is non-null only when an existing window was found, because a newly created window
      // has already shown this notification on its own thread.
      if (window != null)
      {
        window.Dispatcher.Invoke(new Action(() => window.ShowNotification(notification)));
      }
    }

    protected Dispatcher CallingThread { get; set; }

    internal virtual void InvokeClickAction()
    {
      if (ClickAction == null)
        return;

      if (CallingThread != null)
        CallingThread.BeginInvoke(ClickAction);
      else
      {
        ThreadPool.QueueUserWorkItem((obj) => ClickAction.Invoke());
      }
    }

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>Raises the PropertyChanged event.</summary>
    /// <param name="propertyName">Name of the property.</param>
    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([NotNull] string propertyName)
    {
      var handler = PropertyChanged;

      if (handler != null)
        handler(this, new PropertyChangedEventArgs(propertyName));
    }
    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged<T>([NotNull]System.Linq.Expressions.Expression<System.Func<T>> expression)
    {
        // Only a body that is a plain member access, such as () => Title, yields a name. Any other
        // expression raises nothing.
        var memberExpression = expression.Body as System.Linq.Expressions.MemberExpression;
        if (memberExpression == null) return;
        OnPropertyChanged(memberExpression.Member.Name);
    }

    /// <summary>Raises the PropertyChanged event.</summary>
    /// <param name="propertyName">Name of the property.</param>
    [Obsolete("Dana: Old snippets used this method name.  I like OnPropertyChanged better but this is here for compatibility.  Remove from snippet eventually.")]
    [NotifyPropertyChangedInvocator]
    protected virtual void RaisePropertyChanged([NotNull] string propertyName)
    {
      OnPropertyChanged(propertyName);
    }

    public static void Show(string message, string title)
    {
      Show(new Notification
      {
        Message = message,
        Title = title,
      });
    }
  }


  public class Notification<T> : Notification
  {
    public Notification(T value)
    {
      Value = value;
    }

    /// <summary>
    /// Hides the base Action, and the override below reads only this typed one. An action assigned
    /// through a Notification-typed reference is therefore never run for this class.
    /// </summary>
    public new Action<T> ClickAction { get; set; }

    public T Value { get; private set; }

    internal override void InvokeClickAction()
    {
      if (ClickAction == null)
        return;

      if (CallingThread != null)
        CallingThread.BeginInvoke(ClickAction, Value);
      else
      {
        // Value travels as the work-item state object and is cast back to T.
        ThreadPool.QueueUserWorkItem((obj) => ClickAction.Invoke((T)obj), Value);
      }
    }
  }

  public class NotificationCollection : ObservableCollection<Notification>
  { }
}
