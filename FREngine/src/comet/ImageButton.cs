/*
 * Defines a WPF Button that exposes an image and its width and height as dependency properties, so
 * a control template can bind to them. The static constructor registers the three properties once
 * for the type and points the default style key at ImageButton, so WPF looks up a theme style
 * keyed by this type. The CLR properties only read and write those dependency property values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace comet
{
    public class ImageButton : Button
    {
        public static readonly DependencyProperty ImageProperty;
        public static readonly DependencyProperty ImageWidthProperty;
        public static readonly DependencyProperty ImageHeightProperty;

        /// <summary>
        /// Runs once before first use of the type, so the property fields are set before any
        /// instance exists.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]static ImageButton()
        {
            // Default null means no image until one is set.
            ImageProperty = DependencyProperty.Register(
                "Image", typeof(ImageSource), typeof(ImageButton),
                new PropertyMetadata(null)
              );

            // NaN is the default for width and height, the value WPF layout treats as automatic
            // size, so an unset size lets the image size itself.
            ImageWidthProperty = DependencyProperty.Register(
                "ImageWidth", typeof(double), typeof(ImageButton),
                new PropertyMetadata(Double.NaN)
              );

            ImageHeightProperty = DependencyProperty.Register(
                "ImageHeight", typeof(double), typeof(ImageButton),
                new PropertyMetadata(Double.NaN)
              );

            // Without this the button keeps the plain Button style key and would use the standard
            // Button template instead of one keyed by ImageButton.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageButton), new FrameworkPropertyMetadata(typeof(ImageButton)));

        }

        public ImageSource Image
        {
            // The as cast returns null rather than throwing if the stored value is not an
            // ImageSource.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]get { return GetValue(ImageProperty) as ImageSource; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]set { SetValue(ImageProperty, value); }
        }

        public double ImageWidth
        {
            // Unboxes the stored double; the registered type and NaN default keep this cast valid.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]get { return (double)GetValue(ImageWidthProperty); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]set { SetValue(ImageWidthProperty, value); }
        }

        public double ImageHeight
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]get { return (double)GetValue(ImageHeightProperty); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]set { SetValue(ImageHeightProperty, value); }
        }
    }
}
