using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Drops an element in from above and lets it bounce to rest.
    /// </summary>
    public static class BounceAnimation
    {
        public static void Play(UIElement element)
        {
            if (element == null)
                return;

            var transform = new TranslateTransform();
            element.RenderTransform = transform;

            var animation = new DoubleAnimation(-20, 0, new Duration(TimeSpan.FromMilliseconds(600)))
            {
                EasingFunction = new BounceEase { Bounces = 2, EasingMode = EasingMode.EaseOut }
            };
            transform.BeginAnimation(TranslateTransform.YProperty, animation);
        }
    }
}
