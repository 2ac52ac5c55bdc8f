/*
 * Defines a second WPF Button with the same Image, ImageWidth and ImageHeight dependency
 * properties, registered under ImageButtonB as owner so the names do not clash with ImageButton.
 * Its static constructor sets the default style key to ImageButtonB, so it takes its own theme
 * style and template. The CLR properties are thin wrappers over GetValue and SetValue.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace comet
{
    public class ImageButtonB : Button
    {
        public static readonly DependencyProperty ImageProperty;
        public static readonly DependencyProperty ImageWidthProperty;
        public static readonly DependencyProperty ImageHeightProperty;

        /// <summary>
        /// Registration happens once per type; registering the same name twice for one owner type
        /// would throw.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]static ImageButtonB()
        {
            ImageProperty = DependencyProperty.Register(
                "Image", typeof(ImageSource), typeof(ImageButtonB),
                new PropertyMetadata(null)
              );

            // The NaN defaults let the template treat an unset size as automatic.
            ImageWidthProperty = DependencyProperty.Register(
                "ImageWidth", typeof(double), typeof(ImageButtonB),
                new PropertyMetadata(Double.NaN)
              );

            ImageHeightProperty = DependencyProperty.Register(
                "ImageHeight", typeof(double), typeof(ImageButtonB),
                new PropertyMetadata(Double.NaN)
              );

            // Selects a style keyed by ImageButtonB rather than the Button style or the
            // ImageButton style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageButtonB), new FrameworkPropertyMetadata(typeof(ImageButtonB)));

        }

        public ImageSource Image
        {
            // Returns null if no image is set or the value is of another type.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]get { return GetValue(ImageProperty) as ImageSource; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]set { SetValue(ImageProperty, value); }
        }

        public double ImageWidth
        {
            // The dependency property type is double, so unboxing the stored value matches it.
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
