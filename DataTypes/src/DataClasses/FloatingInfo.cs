/*
 * Holds a window's floated and maximized flags and its nullable bounds, which default to an 800 by
 * 600 rectangle at the origin.
 */
using System.Windows;

namespace Dorvolor.DataTypes.DataClasses
{
  public class FloatingInfo
  {
    private bool _isFloated;
    private Rect? _rect = new Rect(new Size(800, 600));
    private bool _isMaximized;

    public bool IsFloated
    {
      get { return _isFloated; }
      set { _isFloated = value; }
    }

    public Rect? Rect
    {
      get { return _rect; }

      set { _rect = value; }
    }

    public bool IsMaximized
    {
      get { return _isMaximized; }
      set { _isMaximized = value; }
    }
  }
}
