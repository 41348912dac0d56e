/*
 * Exposes an ID, a Text and two int colors as WPF dependency properties so a list element can be
 * bound and styled. Each CLR property only forwards to GetValue and SetValue.
 */
using System;
using System.Windows;

namespace Dorvolor.DataTypes.TxChart2
{
  public class GenericListElement2 : DependencyObject
  {
    #region Dependency Properties

    /// <summary>
    /// Defaults are 0 for the numeric properties and an empty string for Text, so an unset element
    /// reads as blank.
    /// </summary>
    public static readonly DependencyProperty IDProperty = DependencyProperty.Register(
           "ID", typeof(Int32), typeof(GenericListElement2),
           new UIPropertyMetadata(0));

    public int ID
    {
      // Bindings call GetValue and SetValue directly, so logic added to these wrappers would not
      // run for bound updates.
      get { return (Int32)GetValue(IDProperty); }
      set { SetValue(IDProperty, value); }
    }


    public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
        "Text", typeof(string), typeof(GenericListElement2),
        new UIPropertyMetadata(""));

    public string Text
    {
      get { return (string)GetValue(TextProperty); }
      set { SetValue(TextProperty, value); }
    }


    public static readonly DependencyProperty TextColorProperty = DependencyProperty.Register(
        "TextColor", typeof(int), typeof(GenericListElement2),
        new UIPropertyMetadata(0));

    public int TextColor
    {
      get { return (int)GetValue(TextColorProperty); }
      set { SetValue(TextColorProperty, value); }
    }


    public static readonly DependencyProperty BackColorProperty = DependencyProperty.Register(
        "BackColor", typeof(int), typeof(GenericListElement2),
        new UIPropertyMetadata(0));

    public int BackColor
    {
      get { return (int)GetValue(BackColorProperty); }
      set { SetValue(BackColorProperty, value); }
    }

    #endregion
  }
}
