/*
 * Defines a Button subclass that carries an image source plus an image width and height as
 * dependency properties, so a style template can bind to them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;



namespace JALDEFEN
{
    public class ImageButtonB : Button
    {
        public static readonly DependencyProperty ImageProperty;
        public static readonly DependencyProperty ImageWidthProperty;
        public static readonly DependencyProperty ImageHeightProperty;

        /// <summary>
        /// Overriding DefaultStyleKey makes WPF look up the default style keyed by this type
        /// instead of Button's style.
        /// </summary>
        static ImageButtonB()
        {
            ImageProperty = DependencyProperty.Register("Image",
                typeof(ImageSource), typeof(ImageButtonB), new PropertyMetadata(null));
            // Width and height default to NaN, the WPF value for an unset size, while Image
            // defaults to null.
            ImageWidthProperty = DependencyProperty.Register("ImageWidth",
                typeof(double), typeof(ImageButtonB), new PropertyMetadata(double.NaN));
            ImageHeightProperty = DependencyProperty.Register("ImageHeight",
                typeof(double), typeof(ImageButtonB), new PropertyMetadata(double.NaN));

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageButtonB),
                new FrameworkPropertyMetadata(typeof(ImageButtonB)));
        }

        public ImageSource Image
        {
            get { return GetValue(ImageProperty) as ImageSource; }
            set { SetValue(ImageProperty, value); }
        }
        public double ImageWidth
        {
            get { return (double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }
        public double ImageHeight
        {
            get { return (double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }
    }
}
