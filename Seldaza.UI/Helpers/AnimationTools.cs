/*
 * Creates a DoubleAnimation to a target value over the given milliseconds, starting from the
 * property's current value.
 */
using System;
using System.Windows.Media.Animation;

namespace Seldaza.UI.Helpers
{
    public static class AnimationTools
    {
        public static DoubleAnimation GetAnimation(double to, int milliseconds)
        {
            return new DoubleAnimation(to, TimeSpan.FromMilliseconds(milliseconds));
        }
    }
}
