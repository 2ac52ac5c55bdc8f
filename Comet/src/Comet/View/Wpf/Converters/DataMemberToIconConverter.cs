/*
 * A WPF value converter that maps a DataMemberViewModel to an icon chosen by member kind and
 * visibility. A static constructor loads eight bitmaps once from the HostWpfControlForm resources
 * and turns each into a frozen BitmapSource. It stores them in a two-level dictionary keyed first
 * by kind and then by visibility. Convert only looks up that table, and the conversion is one-way.
 */
using Comet.Infrastructure;
using Comet.ViewModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Comet.View.Wpf.Converters
{
	/// <summary>
	/// Converts a DataMemberViewModel to an Icon
	/// </summary>
	[ValueConversion(typeof(DataMemberViewModel), typeof(BitmapSource))]
	public class DataMemberToIconConverter: IValueConverter
	{


		// Icons dictionaries
		private static Dictionary<DataMemberType, Dictionary<DataMemberVisibility, BitmapSource>> icons;


		/// <summary>
		/// Runs once before first use, so every converter instance shares the same icons.
		/// </summary>
		static DataMemberToIconConverter()
		{
			icons = new Dictionary<DataMemberType, Dictionary<DataMemberVisibility, BitmapSource>>();

			ResourceManager resourceManager =
				new ResourceManager("Comet.View.Wpf.HostWpfControlForm", typeof(HostWpfControlForm).Assembly);


			// Fields
			// -----------------------------
			icons[DataMemberType.Field] = new Dictionary<DataMemberVisibility, BitmapSource>();
			// Only public, private, protected and internal are stored for each kind, so Convert's
			// indexer throws KeyNotFoundException for any other visibility value.
			icons[DataMemberType.Field][DataMemberVisibility.PublicAccess] = ToBitmapSource(GetImage(resourceManager, "Field_Public"));
			icons[DataMemberType.Field][DataMemberVisibility.PrivateAccess] = ToBitmapSource(GetImage(resourceManager, "Field_Private"));
			icons[DataMemberType.Field][DataMemberVisibility.ProtectedAccess] = ToBitmapSource(GetImage(resourceManager, "Field_Protected"));
			icons[DataMemberType.Field][DataMemberVisibility.InternalAccess] = ToBitmapSource(GetImage(resourceManager, "Field_Internal"));

			
			// Properties
			// -----------------------------
			icons[DataMemberType.Property] = new Dictionary<DataMemberVisibility, BitmapSource>();
			icons[DataMemberType.Property][DataMemberVisibility.PublicAccess] = ToBitmapSource(GetImage(resourceManager, "Property_Public"));
			icons[DataMemberType.Property][DataMemberVisibility.PrivateAccess] = ToBitmapSource(GetImage(resourceManager, "Property_Private"));
			icons[DataMemberType.Property][DataMemberVisibility.ProtectedAccess] = ToBitmapSource(GetImage(resourceManager, "Property_Protected"));
			icons[DataMemberType.Property][DataMemberVisibility.InternalAccess] = ToBitmapSource(GetImage(resourceManager, "Property_Internal"));


			
		}

		public static Bitmap GetImage(ResourceManager resourceManager, string key)
		{
			// The as cast yields null when the key is absent or the resource is not a Bitmap.
			Bitmap img = resourceManager.GetObject(key) as Bitmap;

			return img;
		}


		private static BitmapSource LoadImage(string path)
		{
			using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
			{

				var imageDecoder = new PngBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
				return imageDecoder.Frames[0];
			}




		}

		/// <summary>
		/// Moves a GDI+ Bitmap into WPF by encoding it as BMP in memory and decoding it back.
		/// OnLoad decodes the whole image at once, so the stream can be disposed on return.
		/// Freezing makes the result read-only and usable from other threads.
		/// </summary>
		public static BitmapSource ToBitmapSource(Bitmap bitmap)
		{
			// Set up stream
			using (MemoryStream strm = new MemoryStream())
			{
				// Write the image out to the stream
				bitmap.Save(strm, ImageFormat.Bmp);
				// Rewind the stream
				strm.Position = 0;
				// Create the source
				BitmapFrame result = BitmapFrame.Create(strm, BitmapCreateOptions.None,
				   BitmapCacheOption.OnLoad);
				// Freeze it
				result.Freeze();
				return result;
			}
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			DataMemberViewModel dataMember = value as DataMemberViewModel;

			if (dataMember != null)
			{
				// For example, a view model for a private property returns the Property_Private
				// icon.
				return icons[dataMember.DataMemberType][dataMember.DataMemberVisibility];
			}

			// Any other value, including null, yields no icon.
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Icons cannot be mapped back to view models, so only one-way bindings are supported.
			throw new NotSupportedException();
		}
	}
}
