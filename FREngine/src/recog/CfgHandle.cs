/*
 * Holds the OCR window's settings in static fields and stores three of them in ocr.ini in the
 * common documents folder, using the Win32 profile-string calls. It also applies the settings to
 * MainWindow controls and resource dictionaries, builds preview thumbnails and appends log lines.
 * At startup ConfigPramasInit picks a default export folder, then reads the ini file if it exists
 * (ReadConfigPramas) or creates it (WriteConfigPramas). After that, SetControlValueInit and
 * SwitchFormLanguage can push the loaded values into the window. Every method reads and writes the
 * same static fields, so the order of these calls decides which values win.
 */
namespace recog
{
	public class CfgHandle
	{
		[System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString")]
		public static extern int WritePrivateProfileString(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);
		[System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
		public static extern int GetPrivateProfileString(string lpApplicationName, string lpKeyName, string lpDefault, System.Text.StringBuilder lpReturnedString, int nSize, string lpFileName);
		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern bool DeleteObject(System.IntPtr hObject);
		public static string showStr = "请拖入图片文件或PDF文件";
		/// <summary>
		/// UI language index passed to GetResourceDictionary. The default 2 selects en.xaml.
		/// ReadAppLanguage and ReadConfigPramas replace it from the LanguageValue key.
		/// </summary>
		public static int pLangusge = 2;
		public static System.Collections.Generic.List<string> filePathList = new System.Collections.Generic.List<string>();
		/// <summary>
		/// Compared with the text of each LanguageCbBox item in SetControlValueInit. "汉字" is also
		/// the fallback item chosen there.
		/// </summary>
		public static string ocrLanName = "汉字";
		public static string resultPath;
		/// <summary>
		/// Initial export folder. ConfigPramasInit replaces it whenever at least one logical drive
		/// is reported.
		/// </summary>
		public static string exportFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) + "\\ocrresult\\";
		/// <summary>
		/// Output format index: 0 to 3 select the Doc, Xls, Txt and Pdf radio buttons in
		/// SetControlValueInit. It starts at 0 as an unset int field.
		/// </summary>
		public static int ocrFormat;
		public static int photoOrder;
		/// <summary>
		/// Reads only LanguageValue. A missing or empty key leaves pLangusge unchanged. A value
		/// that Convert.ToInt32 rejects throws, and the catch resets pLangusge to 2.
		/// </summary>
		public static void ReadAppLanguage()
		{
			try
			{
				string iniFile = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) + "\\ocr.ini";
				int lngL;
				System.Text.StringBuilder AppLangStr = new System.Text.StringBuilder(256);
				// GetPrivateProfileString returns the number of characters copied into the
				// 256-character buffer. It returns 0 when the key is absent or empty, so 0 here
				// means "keep the current value".
				lngL = GetPrivateProfileString("Sec", "LanguageValue", "", AppLangStr, 256, iniFile);
				if (lngL != 0)
				{
					CfgHandle.pLangusge = System.Convert.ToInt32(AppLangStr.ToString());
				}
			}
			catch (System.Exception ex)
			{
				CfgHandle.pLangusge = 2;
			}
		}
		/// <summary>
		/// Starts a process for the given path. Close releases this Process object's resources
		/// without ending the started program, and any start failure is ignored.
		/// </summary>
		public static void OpenFileAndPreview(string path)
		{
			try
			{
				System.Diagnostics.Process MyProcess = new System.Diagnostics.Process();
				MyProcess.StartInfo.FileName = path;
				MyProcess.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
				MyProcess.Start();
				MyProcess.Close();
			}
			catch (System.Exception e)
			{
			}
		}
		/// <summary>
		/// Writes the save folder, OCR language name and format index from the current fields.
		/// LanguageValue is not written here.
		/// </summary>
		public static void WriteConfigPramas()
		{
			string iniFile = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) + "\\ocr.ini";
			WritePrivateProfileString("Sec", "SaveFilePath", exportFolder, iniFile);
			WritePrivateProfileString("Sec", "OCRLanguage", ocrLanName, iniFile);
			WritePrivateProfileString("Sec", "OCRFormat", System.Convert.ToString(ocrFormat), iniFile);
		
		}
		/// <summary>
		/// Reads the keys in order: save folder, OCR language, format, UI language. An exception at
		/// any step jumps to the catch, so fields read before the failure keep their new values.
		/// </summary>
		public static void ReadConfigPramas(string cfgpath)
		{
			try
			{
				int lngL;
				System.Text.StringBuilder tmpstr = new System.Text.StringBuilder(256);
				lngL = GetPrivateProfileString("Sec", "SaveFilePath", "", tmpstr, 256, cfgpath);
				if (lngL != 0)
				{
					CfgHandle.exportFolder = tmpstr.ToString();
					// Only paths with a colon after at least one character, such as "E:\out\", get
					// a drive check. Paths with no colon, or with the colon in the first position,
					// are kept as read.
					int p = CfgHandle.exportFolder.IndexOf(':');
					if (p > 0)
					{
						// For "E:\out\", p is 1, so d is "E:" and it is compared with "E:\".
						string d = CfgHandle.exportFolder.Substring(0, p + 1);
						// GetLogicalDrives returns entries such as "C:\", while d is only "C:",
						// so the separator is appended before comparing.
						string[] s = System.Environment.GetLogicalDrives();
						bool flag = false;
						for (int i = 0; i < s.Length; i++)
						{
							if (string.Equals(s[i], d + "\\", System.StringComparison.OrdinalIgnoreCase))
							{
								flag = true;
								break;
							}
						}
						// When the saved drive is not present, the second logical drive is used if
						// there is one, otherwise the first. With {"C:\", "D:\"} this picks "D:\".
						if (!flag && s.Length > 0)
						{
							string c = s[0];
							if (s.Length > 1)
							{
								c = s[1];
							}
							CfgHandle.exportFolder = c + "\\ocrresult\\";
							try
							{
								if (!(System.IO.Directory.Exists(CfgHandle.exportFolder)))
								{
									System.IO.Directory.CreateDirectory(CfgHandle.exportFolder);
								}
							}
							catch (System.Exception ex)
							{
								// If the folder on that drive cannot be created, the common
								// documents folder is tried, then local application data. A
								// failure in that last try reaches the outer catch.
								try
								{
									CfgHandle.exportFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) + "\\ocrresult\\";
									if (!(System.IO.Directory.Exists(CfgHandle.exportFolder)))
									{
										System.IO.Directory.CreateDirectory(CfgHandle.exportFolder);
									}
								}
								catch (System.Exception e1)
								{
									CfgHandle.exportFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\ocrresult\\";
									if (!(System.IO.Directory.Exists(CfgHandle.exportFolder)))
									{
										System.IO.Directory.CreateDirectory(CfgHandle.exportFolder);
									}
								}
							}
						}
					}
				}
				lngL = GetPrivateProfileString("Sec", "OCRLanguage", "", tmpstr, 256, cfgpath);
				if (lngL != 0)
				{
					CfgHandle.ocrLanName = tmpstr.ToString();
				}
				else
				{
					// A missing key is written back with the in-memory default, so the ini file
					// gains the key for the next start.
					WritePrivateProfileString("Sec", "OCRLanguage", CfgHandle.ocrLanName, cfgpath);
				}
				lngL = GetPrivateProfileString("Sec", "OCRFormat", "", tmpstr, 256, cfgpath);
				if (lngL != 0)
				{
					// A non-numeric OCRFormat value throws a FormatException here, which leads to
					// the catch and rewrites the file.
					CfgHandle.ocrFormat = System.Convert.ToInt32(tmpstr.ToString());
				}
				else
				{
					WritePrivateProfileString("Sec", "OCRFormat", System.Convert.ToString(CfgHandle.ocrFormat), cfgpath);
				}
			
				// LanguageValue is read but never created when it is missing.
				lngL = GetPrivateProfileString("Sec", "LanguageValue", "", tmpstr, 256, cfgpath);
				if (lngL != 0)
				{
					CfgHandle.pLangusge = System.Convert.ToInt32(tmpstr.ToString());
				}
			}
			catch (System.Exception e)
			{
				// Recovery path: retries the UI language alone, then overwrites the three keys
				// with whatever the fields hold now. If LanguageValue is itself non-numeric, the
				// exception leaves this method.
				int lngL;
				System.Text.StringBuilder tmpstr = new System.Text.StringBuilder(256);
				lngL = GetPrivateProfileString("Sec", "LanguageValue", "", tmpstr, 256, cfgpath);
				if (lngL != 0)
				{
					CfgHandle.pLangusge = System.Convert.ToInt32(tmpstr.ToString());
				}
				CfgHandle.WriteConfigPramas();
			}
		}
		/// <summary>
		/// Startup order: first choose a default export folder, then let the ini file override it
		/// or be created from it, and finally make sure the resulting folder exists.
		/// </summary>
		public static void ConfigPramasInit()
		{
			string strLocal;
			string[] strArray;

			try
			{
				strLocal="c";
				strArray = System.Environment.GetLogicalDrives();
	
				if (strArray.Length > 0)
				{
					// Same drive choice as in ReadConfigPramas: the second drive if present,
					// otherwise the first. With no drives, exportFolder keeps its initializer.
					strLocal = strArray[0];
					if (strArray.Length > 1)
					{
						strLocal = strArray[1];
					}
					CfgHandle.exportFolder = strLocal + "\\ocrresult\\";
					
					if (!System.IO.Directory.Exists(CfgHandle.exportFolder))
					{
						System.IO.Directory.CreateDirectory(CfgHandle.exportFolder);
					}
				}
			}
			catch (System.Exception e)
			{
				// Fallback chain when creating the drive folder throws: common documents first,
				// then local application data.
				try
				{
					CfgHandle.exportFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) + "\\ocrresult\\";
					if (!System.IO.Directory.Exists(CfgHandle.exportFolder))
					{
						System.IO.Directory.CreateDirectory(CfgHandle.exportFolder);
					}
				}
				catch (System.Exception ee)
				{
					CfgHandle.exportFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\ocrresult\\";
					if (!System.IO.Directory.Exists(CfgHandle.exportFolder))
					{
						System.IO.Directory.CreateDirectory(CfgHandle.exportFolder);
					}
				}
			}
			string config = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) + "\\ocr.ini";
			
			try
			{
				// No ini file yet, so the defaults just chosen are written. Otherwise the saved
				// values replace them.
				if (!System.IO.File.Exists(config))
				{
					CfgHandle.WriteConfigPramas();
				}
				else
				{
					CfgHandle.ReadConfigPramas(config);
				}
				
				// ReadConfigPramas may leave a saved folder that does not exist yet, so it is
				// created here. Only IOException is caught, so other exception types propagate to
				// the caller.
				if (!System.IO.Directory.Exists(exportFolder))
				{
				    System.IO.Directory.CreateDirectory(exportFolder);
				}
			}
			catch (System.IO.IOException e)
			{
			}
		}
		/// <summary>
		/// Pushes the fields into MainWindow. An ocrFormat outside 0 to 3 leaves every radio button
		/// as it was.
		/// </summary>
		public static void SetControlValueInit(MainWindow WIN)
		{
			if (CfgHandle.ocrFormat == 0)
			{
				WIN.DocRadioButton.IsChecked = true;
			}
			else if (CfgHandle.ocrFormat == 1)
			{
				WIN.XlsRadioButton.IsChecked = true;
			}
			else if (CfgHandle.ocrFormat == 2)
			{
				WIN.TxtRadioButton.IsChecked = true;
			}
			else if (CfgHandle.ocrFormat == 3)
			{
				WIN.PdfRadioButton.IsChecked = true;
			}

			
			
			WIN.SaveFolderTexBox.Text = CfgHandle.exportFolder;

			bool flg = false;
			// Exact, case-sensitive match against each item's ToString text. The first match wins.
			for (int i = 0; i < WIN.LanguageCbBox.Items.Count; i++)
			{
				if (WIN.LanguageCbBox.Items[i].ToString() == CfgHandle.ocrLanName)
				{
					flg = true;
					WIN.LanguageCbBox.SelectedIndex = i;
					break;
				}
			}
			// With no match, the "汉字" item is selected and ocrLanName is reset to it. If that item
			// is also missing, both the selection and ocrLanName stay unchanged.
			if (!flg)
			{
				for (int i = 0; i < WIN.LanguageCbBox.Items.Count; i++)
				{
					if (WIN.LanguageCbBox.Items[i].ToString() == "汉字")
					{
						CfgHandle.ocrLanName = "汉字";
						WIN.LanguageCbBox.SelectedIndex = i;
						return;
					}
				}
			}
		}

		/// <summary>
		/// 根据文件名创建图片，创建图片原理：缩略图大于用户控件时保持宽高比缩小
		/// </summary>
		/// <param name="fileName">图片路径的完整路径</param>
		/// <param name="width">目标显示用户控件宽度</param>
		/// <param name="height">目标显示用户控件高度</param>
		public static System.Windows.Media.ImageSource CreateImageSourceThumbnia(string fileName, double width, double height, int rotateAngle)
		{
			// Builds a WPF image for previewing a file. Document types get a fixed icon, and any
			// other file is loaded as a raster image and scaled to fit width by height.
			System.Windows.Media.Imaging.BitmapSource bitmapSrc = null;
			try
			{
				// The extension is matched on the last three or four characters, case-sensitively.
				// A name shorter than four characters can make Substring throw, and the catch then
				// returns null.
				if (fileName.Substring(fileName.Length - 3, 3) == "doc")
				{
					bitmapSrc = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(("Image/word.png"), System.UriKind.Relative));
				}
				else if (fileName.Substring(fileName.Length - 3, 3) == "xls" || fileName.Substring(fileName.Length - 4, 4) == "xlsx")
				{
					bitmapSrc = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(("Image/xls.png"), System.UriKind.Relative));
				}
				else if (fileName.Substring(fileName.Length - 3, 3) == "txt" || fileName.Substring(fileName.Length - 4, 4) == "html" || fileName.Substring(fileName.Length - 3, 3) == "htm")
				{
					bitmapSrc = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(("Image/txt.png"), System.UriKind.Relative));
				}
				else if (fileName.Substring(fileName.Length - 3, 3) == "pdf")
				{
					bitmapSrc = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(("Image/pdf.png"), System.UriKind.Relative));
				}
				else if (fileName.Substring(fileName.Length - 3, 3) == "tif" || fileName.Substring(fileName.Length - 4, 4) == "tiff" || fileName.Substring(fileName.Length - 3, 3) == "jb2")
				{
					bitmapSrc = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(("Image/tif.png"), System.UriKind.Relative));
				}
				else
				{
					// Files with any other ending are treated as raster images. A path that does
					// not exist returns null.
					if (!System.IO.File.Exists(fileName))
					{
						return null;
					}
				
					// File.Open without a FileShare argument asks for exclusive access, so a file
					// already open elsewhere throws and the method returns null.
					System.IO.Stream stream = System.IO.File.Open(fileName, System.IO.FileMode.Open);
					System.IO.MemoryStream ms = new System.IO.MemoryStream();
					stream.CopyTo(ms);
					// The file is copied into memory and its stream closed, so img.Save can
					// write to the same path later while img reads from the in-memory copy.
					stream.Close();
					System.Drawing.Image img = System.Drawing.Image.FromStream(ms);
					double scale1 = width / img.Width;
					double scale2 = height / img.Height;
					// The smaller ratio makes the image fit both sides while keeping its aspect
					// ratio. For example, 2000x1000 into 400x300 gives ratios 0.2 and 0.3, so
					// scale is 0.2 and the result is 400x200. A scale of 1 or more keeps the
					// original size, so images are never enlarged.
					float scale = (float)System.Math.Min(scale1, scale2);
					int newwidth = img.Width;
					int newheight = img.Height;
					if (scale < 1.0F)
					{
						newwidth = (int)System.Math.Round((double)(img.Width * scale));
						newheight = (int)System.Math.Round((double)(img.Height * scale));
					}
	
					System.Drawing.Bitmap thisinfo = new System.Drawing.Bitmap(img, newwidth, newheight);
	
					// rotateAngle 1 turns the thumbnail 270 degrees clockwise and 2 turns it 90
					// degrees clockwise. Any other value leaves it unrotated.
					if (rotateAngle == 1)
					{
						thisinfo.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
					}
					if (rotateAngle == 2)
					{
						thisinfo.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
					}
					System.IntPtr hBitmap = thisinfo.GetHbitmap();
					
					bitmapSrc = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, System.IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
					// The full-size image gets the same rotation and is saved over the source
					// file, so the rotation persists on disk. This works because img reads from
					// the memory copy, not from the file.
					if (rotateAngle == 1)
					{
						img.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
						img.Save(fileName);
	
					}
					else if (rotateAngle == 2)
					{
						img.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
						img.Save(fileName);
					}
					// Freeze makes the bitmap read-only so it can be used from other threads.
					// DeleteObject frees the GDI bitmap created by GetHbitmap, because
					// CreateBitmapSourceFromHBitmap copies the pixels but does not release the
					// handle.
					bitmapSrc.Freeze();
					DeleteObject(hBitmap);
					img.Dispose();
					ms.Dispose();
					thisinfo.Dispose();
				}
	
				return bitmapSrc;
			}
			catch (System.Exception ex)
			{
				return null;
			}
		}
		/// <summary>
		/// Maps LangType 0 to 16 to a XAML resource dictionary, and any other value to en.xaml. It
		/// returns null if loading throws.
		/// </summary>
		public static System.Windows.ResourceDictionary GetResourceDictionary(int LangType)
		{
			System.Windows.ResourceDictionary language = null;

			try
			{
				if (LangType == 0)
				{
					language = System.Windows.Application.LoadComponent(new System.Uri(("Language/zh_CN.xaml"), System.UriKind.Relative)) as System.Windows.ResourceDictionary;
				}
				else if (LangType == 1)
				{
					language = System.Windows.Application.LoadComponent(new System.Uri(("Language/zh_TW.xaml"), System.UriKind.Relative)) as System.Windows.ResourceDictionary;
				}
				else if (LangType == 2)
				{
					language = System.Windows.Application.LoadComponent(new System.Uri(("Language/en.xaml"), System.UriKind.Relative)) as System.Windows.ResourceDictionary;
				}
				else if (LangType == 3)
				{
					language = System.Windows.Application.LoadComponent(new System.Uri(("Language/jp.xaml"), System.UriKind.Relative)) as System.Windows.ResourceDictionary;
				}
				else if (LangType == 4)
				{
					language = System.Windows.Application.LoadComponent(new System.Uri(("Language/kor.xaml"), System.UriKind.Relative)) as System.Windows.ResourceDictionary;
				}
				else if (LangType == 5)
				{
					language = System.Windows.Application.LoadComponent(new System.Uri(("Language/rus.xaml"), System.UriKind.Relative)) as System.Windows.ResourceDictionary;
				}
				else if (LangType == 6)
				{
					language = System.Windows.Application.LoadComponent(new System.Uri(("Language/fra.xaml"), System.UriKind.Relative)) as System.Windows.ResourceDictionary;
				}
				else if (LangType == 7)
				{
					language = System.Windows.Application.LoadComponent(new System.Uri(("Language/deu.xaml"), System.UriKind.Relative)) as System.Windows.ResourceDictionary;
				}
				else if (LangType == 8)
				{
					language = System.Windows.Application.LoadComponent(new System.Uri(("Language/spa.xaml"), System.UriKind.Relative)) as System.Windows.ResourceDictionary;
				}
				else if (LangType == 9)
				{
					language = System.Windows.Application.LoadComponent(new System.Uri(("Language/por.xaml"), System.UriKind.Relative)) as System.Windows.ResourceDictionary;
				}
				else if (LangType == 10)
				{
					language = System.Windows.Application.LoadComponent(new System.Uri(("Language/ita.xaml"), System.UriKind.Relative)) as System.Windows.ResourceDictionary;
				}
				else if (LangType == 11)
				{
					language = System.Windows.Application.LoadComponent(new System.Uri(("Language/ell.xaml"), System.UriKind.Relative)) as System.Windows.ResourceDictionary;
				}
				else if (LangType == 12)
				{
					language = System.Windows.Application.LoadComponent(new System.Uri(("Language/vie.xaml"), System.UriKind.Relative)) as System.Windows.ResourceDictionary;
				}
				else if (LangType == 13)
				{
					language = System.Windows.Application.LoadComponent(new System.Uri(("Language/eng2tha.xaml"), System.UriKind.Relative)) as System.Windows.ResourceDictionary;
				}
				else if (LangType == 14)
				{
					language = System.Windows.Application.LoadComponent(new System.Uri(("Language/eng2ara.xaml"), System.UriKind.Relative)) as System.Windows.ResourceDictionary;
				}
				else if (LangType == 15)
				{
					language = System.Windows.Application.LoadComponent(new System.Uri(("Language/eng2hi.xaml"), System.UriKind.Relative)) as System.Windows.ResourceDictionary;
				}
				else if (LangType == 16)
				{
					language = System.Windows.Application.LoadComponent(new System.Uri(("Language/eng2tr.xaml"), System.UriKind.Relative)) as System.Windows.ResourceDictionary;
				}
				else
				{
					language = System.Windows.Application.LoadComponent(new System.Uri(("Language/en.xaml"), System.UriKind.Relative)) as System.Windows.ResourceDictionary;
				}
			}
			catch (System.Exception e)
			{
			}
			return language;
		}
		public static void SwitchFormLanguage(MainWindow WIN)
		{
			System.Windows.ResourceDictionary language = null;

			// A null dictionary leaves the current merged dictionaries in place, so the window
			// keeps its previous language.
			language = GetResourceDictionary(CfgHandle.pLangusge);
			if ((language != null))
			{
				if (WIN.Resources.MergedDictionaries.Count > 0)
				{
					// Every merged dictionary is removed, not just an earlier language dictionary,
					// before the new one is added.
					WIN.Resources.MergedDictionaries.Clear();
				}
				WIN.Resources.MergedDictionaries.Add(language);
			}
			
		}
		/// <summary>
		/// Strips characters that Windows does not allow in file names. For example, "a:b/c?.txt"
		/// becomes "abc.txt".
		/// </summary>
		public static string SpecialCode(string s)
		{
			s = s.Replace(":", "");
			s = System.Text.RegularExpressions.Regex.Replace(s, @"[<>/\\|:""*?]+", "");//去除特殊字符
			return s;
		}
		public static void WriteMessage(string msg)
		{
			try
			{
				string fname = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\ocr.log";
				// OpenOrCreate does not truncate the file, and the seek to the end makes each call
				// append one line to ocr.log in local application data.
				using (var writer = new System.IO.FileStream(fname, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write))
				{
					using (var r1 = new System.IO.StreamWriter(writer))
					{
						r1.BaseStream.Seek(0, System.IO.SeekOrigin.End);
						// The line is written as the message in brackets followed by the current
						// time. Any I/O failure is silently ignored.
						r1.WriteLine("[{0}]   {1}", msg, System.DateTime.Now);
						r1.Flush();
					}
				}
			}
			catch (System.Exception ex)
			{
			}
		}
	}
}
