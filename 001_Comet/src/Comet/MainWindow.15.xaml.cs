using System;
using System.Windows;
using System.Windows.Controls;
using Window = System.Windows.Window;
using IStyleConnector = System.Windows.Markup.IStyleConnector;
using IComponentConnector = System.Windows.Markup.IComponentConnector;

namespace comet
{
    public partial class MainWindow : Window, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// Each connectionId is bound to one element of the window markup, so these numbers must
        /// stay in step with it. Adding, removing or reordering named or event-wired elements in
        /// the markup shifts the ids, and every case here must then be renumbered to match.
        /// </summary>
        void IComponentConnector.Connect(int connectionId, object target)
        {
            // Each case casts target to one fixed control type. If the element in the markup
            // becomes a different type, the cast throws InvalidCastException when the window
            // loads.
            switch (connectionId)
            {
                case 1:
                    // Id 1 is the window itself. Its lifetime handlers are attached here, so
                    // Loaded, SizeChanged, Closing and KeyDown fire only after this case has run.
                    this.Window = (MainWindow)target;
                    this.Window.Loaded += new RoutedEventHandler(this.Window_Loaded);
                    this.Window.SizeChanged += new SizeChangedEventHandler(this.Window_SizeChanged);
                    this.Window.Closing += new System.ComponentModel.CancelEventHandler(this.Window_Closing);
                    this.Window.KeyDown += new System.Windows.Input.KeyEventHandler(this.Window_KeyDown);
                    break;
                case 2:
                    this.RootGrid = (System.Windows.Controls.Grid)target;
                    break;
                case 3:
                    this.TopPanel = (System.Windows.Controls.StackPanel)target;
                    break;
                case 4:
                    this.TitleTop = (System.Windows.Controls.Grid)target;
                    // Title bar dragging depends on both MouseDown and MouseMove, so removing
                    // either handler breaks moving the window by its title.
                    this.TitleTop.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.TitleTop_MouseDown);
                    this.TitleTop.MouseMove += new System.Windows.Input.MouseEventHandler(this.TitleTop_MouseMove);
                    break;
                case 5:
                    this.LogoIco = (System.Windows.Controls.Image)target;
                    break;
                case 6:
                    this.SoftNameLabel = (System.Windows.Controls.TextBlock)target;
                    break;
                case 7:
                    this.Basic_bt = (System.Windows.Controls.Button)target;
                    this.Basic_bt.Click += new RoutedEventHandler(this.BasicBt_Click);
                    break;
                case 8:
                    this.BasicImage = (System.Windows.Controls.Image)target;
                    break;
                case 9:
                    this.Basic = (System.Windows.Controls.TextBlock)target;
                    break;
                case 10:
                    this.Pro_bt = (System.Windows.Controls.Button)target;
                    this.Pro_bt.Click += new RoutedEventHandler(this.ProBt_Click);
                    break;
                case 11:
                    this.ProImage = (System.Windows.Controls.Image)target;
                    break;
                case 12:
                    this.Pro = (System.Windows.Controls.TextBlock)target;
                    break;
                case 13:
                    // The language icon also handles MouseLeftButtonUp, which the skin, minimise
                    // and maximise icons do not. Any action wired to the release must stay on Up.
                    this.langbt = (System.Windows.Controls.Image)target;
                    this.langbt.MouseEnter += new System.Windows.Input.MouseEventHandler(this.langbt_MouseEnter);
                    this.langbt.MouseLeave += new System.Windows.Input.MouseEventHandler(this.langbt_MouseLeave);
                    this.langbt.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.langbt_MouseLeftButtonDown);
                    this.langbt.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.langbt_MouseLeftButtonUp);
                    break;
                case 14:
                    this.skinbt = (System.Windows.Controls.Image)target;
                    this.skinbt.MouseEnter += new System.Windows.Input.MouseEventHandler(this.skinbt_MouseEnter);
                    this.skinbt.MouseLeave += new System.Windows.Input.MouseEventHandler(this.skinbt_MouseLeave);
                    this.skinbt.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.skinbt_MouseLeftButtonDown);
                    break;
                case 15:
                    this.minbt = (System.Windows.Controls.Image)target;
                    this.minbt.MouseEnter += new System.Windows.Input.MouseEventHandler(this.minbt_MouseEnter);
                    this.minbt.MouseLeave += new System.Windows.Input.MouseEventHandler(this.minbt_MouseLeave);
                    this.minbt.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.minbt_MouseLeftButtonDown);
                    break;
                case 16:
                    this.maxbt = (System.Windows.Controls.Image)target;
                    this.maxbt.MouseEnter += new System.Windows.Input.MouseEventHandler(this.maxbt_MouseEnter);
                    this.maxbt.MouseLeave += new System.Windows.Input.MouseEventHandler(this.maxbt_MouseLeave);
                    this.maxbt.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.maxbt_MouseLeftButtonDown);
                    break;
                case 17:
                    // Closing needs both Down and Up handlers, so an action split across press and
                    // release stays consistent only while both remain wired.
                    this.closebt = (System.Windows.Controls.Image)target;
                    this.closebt.MouseEnter += new System.Windows.Input.MouseEventHandler(this.closebt_MouseEnter);
                    this.closebt.MouseLeave += new System.Windows.Input.MouseEventHandler(this.closebt_MouseLeave);
                    this.closebt.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.closebt_MouseLeftButtonDown);
                    this.closebt.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.closebt_MouseLeftButtonUp);
                    break;
                case 18:
                    this.FunctionBtArea = (System.Windows.Controls.Grid)target;
                    break;
                case 19:
                    this.ShootBt = (System.Windows.Controls.Button)target;
                    this.ShootBt.Click += new RoutedEventHandler(this.ShootBt_Click);
                    break;
                case 20:
                    this.DocumentBt = (System.Windows.Controls.Button)target;
                    this.DocumentBt.Click += new RoutedEventHandler(this.DocumentBt_Click);
                    break;
                case 21:
                    this.DocumentImage = (System.Windows.Controls.Image)target;
                    break;
                case 22:
                    this.InvoiceBt = (System.Windows.Controls.Button)target;
                    this.InvoiceBt.Click += new RoutedEventHandler(this.Invoice_Click);
                    break;
                case 23:
                    this.BookBt = (System.Windows.Controls.Button)target;
                    this.BookBt.Click += new RoutedEventHandler(this.BookBt_Click);
                    break;
                case 24:
                    this.BookImage = (System.Windows.Controls.Image)target;
                    break;
                case 25:
                    this.CertBt = (System.Windows.Controls.Button)target;
                    this.CertBt.Click += new RoutedEventHandler(this.CertBt_Click);
                    break;
                case 26:
                    this.CertImage = (System.Windows.Controls.Image)target;
                    break;
                case 27:
                    this.BarQrBt = (System.Windows.Controls.Button)target;
                    this.BarQrBt.Click += new RoutedEventHandler(this.BarQrBt_Click);
                    break;
                case 28:
                    this.BarQrImage = (System.Windows.Controls.Image)target;
                    break;
                case 29:
                    this.AiPicBt = (System.Windows.Controls.Button)target;
                    this.AiPicBt.Click += new RoutedEventHandler(this.AiPicBt_Click);
                    break;
                case 30:
                    this.AiPicImage = (System.Windows.Controls.Image)target;
                    break;
                // The menu items from here on are not kept in fields. Only their Click handler is
                // attached, so code cannot reach these items by name.
                case 31:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new RoutedEventHandler(this.AddWaterMark_Click);
                    break;
                case 32:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new RoutedEventHandler(this.DeleteWaterMark_Click);
                    break;
                case 33:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new RoutedEventHandler(this.EraseHand_Click);
                    break;
                case 34:
                    this.OCRTextBt = (System.Windows.Controls.Button)target;
                    this.OCRTextBt.Click += new RoutedEventHandler(this.OCRTextBt_Click);
                    break;
                case 35:
                    this.OCRTextImage = (System.Windows.Controls.Image)target;
                    break;
                case 36:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new RoutedEventHandler(this.DocumentRecog_Click);
                    break;
                case 37:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new RoutedEventHandler(this.TableRecog_Click);
                    break;
                case 38:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new RoutedEventHandler(this.CardRecog_Click);
                    break;
                case 39:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new RoutedEventHandler(this.TicketRecog_Click);
                    break;
                case 40:
                    this.DocumentConvertBt = (System.Windows.Controls.Button)target;
                    this.DocumentConvertBt.Click += new RoutedEventHandler(this.DocumentConvertBt_Click);
                    break;
                case 41:
                    this.DocumentConvertImage = (System.Windows.Controls.Image)target;
                    break;
                case 42:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new RoutedEventHandler(this.PicToWord_Click);
                    break;
                case 43:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new RoutedEventHandler(this.PicToPDF_Click);
                    break;
                case 44:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new RoutedEventHandler(this.PDFToWord_Click);
                    break;
                case 45:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new RoutedEventHandler(this.PDFToExcel_Click);
                    break;
                case 46:
                    this.RecordBt = (System.Windows.Controls.Button)target;
                    this.RecordBt.Click += new RoutedEventHandler(this.RecordBt_Click);
                    break;
                case 47:
                    this.RecordBtImage = (System.Windows.Controls.Image)target;
                    break;
                case 48:
                    this.OcrBt = (System.Windows.Controls.Button)target;
                    this.OcrBt.Click += new RoutedEventHandler(this.OcrBt_Click);
                    break;
                case 49:
                    this.OcrImage = (System.Windows.Controls.Image)target;
                    break;
                case 50:
                    this.ContractBt = (System.Windows.Controls.Button)target;
                    this.ContractBt.Click += new RoutedEventHandler(this.ContractBt_Click);
                    break;
                case 51:
                    this.ContractImage = (System.Windows.Controls.Image)target;
                    break;
                case 52:
                    this.EditBt = (System.Windows.Controls.Button)target;
                    this.EditBt.Click += new RoutedEventHandler(this.EditBt_Click);
                    break;
                case 53:
                    this.UdiskBt = (System.Windows.Controls.Button)target;
                    this.UdiskBt.Click += new RoutedEventHandler(this.UdiskBt_Click);
                    break;
                case 54:
                    this.UdiskImage = (System.Windows.Controls.Image)target;
                    break;
                case 55:
                    this.WorkBenchBt = (System.Windows.Controls.Button)target;
                    this.WorkBenchBt.Click += new RoutedEventHandler(this.WorkBenchBt_Click);
                    break;
                case 56:
                    this.HelloLabel = (System.Windows.Controls.Label)target;
                    this.HelloLabel.MouseEnter += new System.Windows.Input.MouseEventHandler(this.HelloLabel_MouseEnter);
                    this.HelloLabel.MouseLeave += new System.Windows.Input.MouseEventHandler(this.HelloLabel_MouseLeave);
                    break;
                case 57:
                    // The login popup closes through its own MouseLeave handler. Removing it
                    // leaves the popup open after the pointer leaves.
                    this.LoginPopup = (System.Windows.Controls.Primitives.Popup)target;
                    this.LoginPopup.MouseLeave += new System.Windows.Input.MouseEventHandler(this.Popup_MouseLeave);
                    break;
                case 58:
                    this.PopupGrid = (System.Windows.Controls.Grid)target;
                    break;
                case 59:
                    ((System.Windows.Controls.Button)(target)).Click += new RoutedEventHandler(this.SignOut_Click);
                    break;
                case 60:
                    this.BottomPanel = (System.Windows.Controls.Grid)target;
                    break;
                case 61:
                    this.DevLabel = (System.Windows.Controls.Label)target;
                    break;
                case 62:
                    this.DevNameCbBox = (System.Windows.Controls.ComboBox)target;
                    this.DevNameCbBox.SelectionChanged += new SelectionChangedEventHandler(this.DevNameCbBox_SelectionChanged);
                    break;
                case 63:
                    this.VideoFormatLabel = (System.Windows.Controls.Label)target;
                    break;
                case 64:
                    this.VideoFormatCbBox = (System.Windows.Controls.ComboBox)target;
                    this.VideoFormatCbBox.SelectionChanged += new SelectionChangedEventHandler(this.VideoFormatCbBox_SelectionChanged);
                    break;
                case 65:
                    this.ResolutionLabel = (System.Windows.Controls.Label)target;
                    break;
                case 66:
                    this.ResolutionCbBox = (System.Windows.Controls.ComboBox)target;
                    this.ResolutionCbBox.SelectionChanged += new SelectionChangedEventHandler(this.ResolutionCbBox_SelectionChanged);
                    break;
                case 67:
                    this.AvailableCount = (System.Windows.Controls.Label)target;
                    break;
                case 68:
                    this.AvailableCountText = (System.Windows.Controls.TextBlock)target;
                    break;
                case 69:
                    this.VersionLabel = (System.Windows.Controls.Label)target;
                    break;
                case 70:
                    this.FunctionPanel = (System.Windows.Controls.Border)target;
                    break;
                case 71:
                    this.fun_img = (System.Windows.Controls.Image)target;
                    break;
                case 72:
                    this.Line1 = (System.Windows.Shapes.Line)target;
                    break;
                case 73:
                    this.FunctionArea = (System.Windows.Controls.Border)target;
                    break;
                case 74:
                    // The function modules are user controls declared in the markup. Their fields
                    // stay null until this method has run for their ids.
                    this.InvoiceMod = (comet.InvoiceModule)target;
                    break;
                case 75:
                    this.ShootMod = (comet.ShootModule)target;
                    break;
                case 76:
                    this.DocumentMod = (comet.DocumentModule)target;
                    break;
                case 77:
                    this.BooktMod = (comet.BookModule)target;
                    break;
                case 78:
                    this.BarQrMod = (comet.BarQrModule)target;
                    break;
                case 79:
                    this.CertMod = (comet.CertModule)target;
                    break;
                case 80:
                    this.RecordtMod = (comet.RecordModule)target;
                    break;
                case 81:
                    this.AiPicMod = (comet.AiPicModule)target;
                    break;
                case 82:
                    this.OcrMod = (comet.OcrModule)target;
                    break;
                case 83:
                    this.OcrTextMod = (comet.OcrTextModule)target;
                    break;
                case 84:
                    this.UdiskMod = (comet.UdiskModule)target;
                    break;
                case 85:
                    this.ContractMod = (comet.ContractModule)target;
                    break;
                case 86:
                    this.DocConvertMod = (comet.DocConvertModule)target;
                    break;
                case 87:
                    this.Line2 = (System.Windows.Shapes.Line)target;
                    break;
                case 88:
                    this.bt_shoot = (System.Windows.Controls.Button)target;
                    this.bt_shoot.Click += new RoutedEventHandler(this.bt_shoot_Click);
                    break;
                case 89:
                    this.RightPanel = (System.Windows.Controls.Border)target;
                    break;
                case 90:
                    this.scrList = (System.Windows.Controls.ScrollViewer)target;
                    this.scrList.PreviewMouseWheel += new System.Windows.Input.MouseWheelEventHandler(this.scrList_PreviewMouseWheel);
                    break;
                case 91:
                    this.PreviewImgList = (System.Windows.Controls.ListBox)target;
                    this.PreviewImgList.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.PreviewImgList_MouseDoubleClick);
                    this.PreviewImgList.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.PreviewImgList_MouseLeftButtonDown);
                    break;
                case 92:
                    this.Menu_Open = (System.Windows.Controls.MenuItem)target;
                    this.Menu_Open.Click += new RoutedEventHandler(this.Menu_Open_Click);
                    break;
                case 93:
                    this.Menu_OpenFolder = (System.Windows.Controls.MenuItem)target;
                    this.Menu_OpenFolder.Click += new RoutedEventHandler(this.Menu_OpenFolder_Click);
                    break;
                case 94:
                    this.Menu_Edit = (System.Windows.Controls.MenuItem)target;
                    this.Menu_Edit.Click += new RoutedEventHandler(this.Menu_Edit_Click);
                    break;
                case 95:
                    this.Menu_SelecteAll = (System.Windows.Controls.MenuItem)target;
                    this.Menu_SelecteAll.Click += new RoutedEventHandler(this.Menu_SelecteAll_Click);
                    break;
                case 96:
                    this.Menu_Delete = (System.Windows.Controls.MenuItem)target;
                    this.Menu_Delete.Click += new RoutedEventHandler(this.Menu_Delete_Click);
                    break;
                case 97:
                    this.Menu_Mail = (System.Windows.Controls.MenuItem)target;
                    this.Menu_Mail.Click += new RoutedEventHandler(this.Menu_Mail_Click);
                    break;
                case 98:
                    this.Menu_ConvertPDF = (System.Windows.Controls.MenuItem)target;
                    this.Menu_ConvertPDF.Click += new RoutedEventHandler(this.Menu_ConvertPDF_Click);
                    break;
                case 99:
                    this.Menu_ConvertText = (System.Windows.Controls.MenuItem)target;
                    this.Menu_ConvertText.Click += new RoutedEventHandler(this.Menu_ConvertText_Click);
                    break;
                case 100:
                    this.Menu_ConvertWord = (System.Windows.Controls.MenuItem)target;
                    this.Menu_ConvertWord.Click += new RoutedEventHandler(this.Menu_ConvertWord_Click);
                    break;
                case 101:
                    this.Menu_ConvertExcel = (System.Windows.Controls.MenuItem)target;
                    this.Menu_ConvertExcel.Click += new RoutedEventHandler(this.Menu_ConvertExcel_Click);
                    break;
                case 102:
                    this.Menu_Copy = (System.Windows.Controls.MenuItem)target;
                    this.Menu_Copy.Click += new RoutedEventHandler(this.Menu_Copy_Click);
                    break;
                case 103:
                    this.Menu_Rename = (System.Windows.Controls.MenuItem)target;
                    this.Menu_Rename.Click += new RoutedEventHandler(this.Menu_Rename_Click);
                    break;
                case 104:
                    this.Menu_Print = (System.Windows.Controls.MenuItem)target;
                    this.Menu_Print.Click += new RoutedEventHandler(this.Menu_Print_Click);
                    break;
                case 105:
                    this.Menu_Propertie = (System.Windows.Controls.MenuItem)target;
                    this.Menu_Propertie.Click += new RoutedEventHandler(this.Menu_Propertie_Click);
                    break;
                // Ids 106 and 126 are skipped here because those borders sit inside item
                // templates. They are wired in IStyleConnector.Connect instead, once for each
                // created item.
                case 107:
                    this.PreviewImgBg = (System.Windows.Controls.Image)target;
                    break;
                case 108:
                    this.CombinePanel = (System.Windows.Controls.Grid)target;
                    break;
                case 109:
                    this.CombineImgList = (System.Windows.Controls.Border)target;
                    break;
                case 110:
                    this.CardCombineLabel = (System.Windows.Controls.Label)target;
                    break;
                case 111:
                    this.FrontLabel = (System.Windows.Controls.Label)target;
                    break;
                case 112:
                    this.CardImgABorder = (System.Windows.Controls.Border)target;
                    break;
                case 113:
                    this.CardImgA = (System.Windows.Controls.Image)target;
                    break;
                case 114:
                    this.BackLabel = (System.Windows.Controls.Label)target;
                    break;
                case 115:
                    this.CardImgBBorder = (System.Windows.Controls.Border)target;
                    break;
                case 116:
                    this.CardImgB = (System.Windows.Controls.Image)target;
                    break;
                case 117:
                    this.PhotoPanel = (System.Windows.Controls.Grid)target;
                    break;
                case 118:
                    this.bt_export = (System.Windows.Controls.Button)target;
                    this.bt_export.Click += new RoutedEventHandler(this.bt_export_Click);
                    break;
                case 119:
                    this.MergeSelectArea = (System.Windows.Controls.Border)target;
                    break;
                case 120:
                    this.XDireRd = (System.Windows.Controls.RadioButton)target;
                    this.XDireRd.Checked += new RoutedEventHandler(this.XDireRd_Checked);
                    break;
                case 121:
                    this.YDireRd = (System.Windows.Controls.RadioButton)target;
                    this.YDireRd.Checked += new RoutedEventHandler(this.YDireRd_Checked);
                    break;
                case 122:
                    this.scrollPhotoList = (System.Windows.Controls.ScrollViewer)target;
                    this.scrollPhotoList.PreviewMouseWheel += new System.Windows.Input.MouseWheelEventHandler(this.scrollPhotoList_PreviewMouseWheel);
                    break;
                case 123:
                    this.PhotoList = (System.Windows.Controls.ListBox)target;
                    this.PhotoList.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.PhotoList_MouseDoubleClick);
                    break;
                case 124:
                    this.PhotoMenu_InsertImg = (System.Windows.Controls.MenuItem)target;
                    this.PhotoMenu_InsertImg.Click += new RoutedEventHandler(this.PhotoMenu_InsertImg_Click);
                    break;
                case 125:
                    this.PhotoMenu_OpenFolder = (System.Windows.Controls.MenuItem)target;
                    this.PhotoMenu_OpenFolder.Click += new RoutedEventHandler(this.PhotoMenu_OpenFolder_Click);
                    break;
                case 127:
                    this.PhotoListBotteomBg = (System.Windows.Controls.Border)target;
                    break;
                case 128:
                    this.bt_PhotoListDelete = (comet.ImageButtonB)target;
                    break;
                case 129:
                    this.bt_PhotoSelectAll = (comet.ImageButtonB)target;
                    break;
                case 130:
                    this.bt_ImportsFile = (comet.ImageButtonB)target;
                    break;
                case 131:
                    this.tool_ctl = (comet.ToolControl)target;
                    break;
                case 132:
                    this.CamCanvas = (System.Windows.Controls.Canvas)target;
                    this.CamCanvas.SizeChanged += new SizeChangedEventHandler(this.CamCanvas_SizeChanged);
                    break;
                case 133:
                    this.CameraPreview = (System.Windows.Controls.Image)target;
                    this.CameraPreview.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.CameraPreview_MouseLeftButtonDown);
                    this.CameraPreview.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.CameraPreview_MouseLeftButtonUp);
                    this.CameraPreview.MouseMove += new System.Windows.Input.MouseEventHandler(this.CameraPreview_MouseMove);
                    this.CameraPreview.MouseWheel += new System.Windows.Input.MouseWheelEventHandler(this.CameraPreview_MouseWheel);
                    break;
                case 134:
                    this.CameraPreview2 = (System.Windows.Controls.Image)target;
                    this.CameraPreview2.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.CameraPreview2_MouseLeftButtonDown);
                    this.CameraPreview2.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.CameraPreview2_MouseLeftButtonUp);
                    this.CameraPreview2.MouseMove += new System.Windows.Input.MouseEventHandler(this.CameraPreview2_MouseMove);
                    break;
                case 135:
                    this.ImgPreview = (System.Windows.Controls.Image)target;
                    this.ImgPreview.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.ImgPreview_MouseLeftButtonDown);
                    this.ImgPreview.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.ImgPreview_MouseLeftButtonUp);
                    this.ImgPreview.MouseMove += new System.Windows.Input.MouseEventHandler(this.ImgPreview_MouseMove);
                    this.ImgPreview.MouseWheel += new System.Windows.Input.MouseWheelEventHandler(this.ImgPreview_MouseWheel);
                    break;
                case 136:
                    this.SignCanvas = (System.Windows.Controls.Canvas)target;
                    this.SignCanvas.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.SignCanvas_MouseLeftButtonDown);
                    this.SignCanvas.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.SignCanvas_MouseLeftButtonUp);
                    this.SignCanvas.MouseMove += new System.Windows.Input.MouseEventHandler(this.SignCanvas_MouseMove);
                    break;
                case 137:
                    this.SignImg = (comet.ImageCtl)target;
                    break;
                case 138:
                    this.SealCanvas = (System.Windows.Controls.Canvas)target;
                    this.SealCanvas.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.SealCanvas_MouseLeftButtonDown);
                    this.SealCanvas.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.SealCanvas_MouseLeftButtonUp);
                    this.SealCanvas.MouseMove += new System.Windows.Input.MouseEventHandler(this.SealCanvas_MouseMove);
                    break;
                case 139:
                    this.SealImg = (comet.ImageCtl)target;
                    break;
                case 140:
                    this.PreviewWaterMake = (System.Windows.Controls.Label)target;
                    break;
                case 141:
                    this.ManualCutMark = (RisCaptureLib.MaskCanvas)target;
                    break;
                case 142:
                    this.TimeTips = (System.Windows.Controls.TextBlock)target;
                    break;
                case 143:
                    this.ChangePageTips = (System.Windows.Controls.TextBlock)target;
                    break;
                case 144:
                    this.InvoiceTips = (System.Windows.Controls.TextBlock)target;
                    break;
                case 145:
                    this.ConvertIcon = (System.Windows.Controls.Image)target;
                    break;
                case 146:
                    this.DescriptionOfTheFunction = (System.Windows.Controls.TextBlock)target;
                    break;
                case 147:
                    this.Remark1 = (System.Windows.Controls.TextBlock)target;
                    break;
                case 148:
                    this.Remark2 = (System.Windows.Controls.TextBlock)target;
                    break;
                case 149:
                    this.CloseImgBt = (comet.ImageButtonB)target;
                    break;
                case 150:
                    this.TopThumb = (System.Windows.Controls.Primitives.Thumb)target;
                    break;
                case 151:
                    this.RightThumb = (System.Windows.Controls.Primitives.Thumb)target;
                    break;
                case 152:
                    this.TopLeftThumb = (System.Windows.Controls.Primitives.Thumb)target;
                    break;
                case 153:
                    this.TopRightThumb = (System.Windows.Controls.Primitives.Thumb)target;
                    break;
                case 154:
                    this.BottomLeftThumb = (System.Windows.Controls.Primitives.Thumb)target;
                    break;
                case 155:
                    this.BottomRightThumb = (System.Windows.Controls.Primitives.Thumb)target;
                    break;
                // Any id not listed here only sets _contentLoaded, so an element whose id is
                // missing from this switch gets neither a field nor its handlers.
                default:
                    this._contentLoaded = true;
                    break;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void global::System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
        {
            // This runs for each list item created from a template, so every preview and photo
            // item border gets its own MouseLeftButtonDown handler. Ids not listed here are
            // ignored.
            switch (connectionId)
            {
                // Id 106 belongs to the item border in the preview image list, and id 126 to the
                // item border in the photo list.
                case 106:
                    ((System.Windows.Controls.Border)(target)).MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.IteBorder_MouseLeftButtonDown);
                    break;
                case 126:
                    ((System.Windows.Controls.Border)(target)).MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.PhotoItemBorder_MouseLeftButtonDown);
                    break;
            }
        }

        /// <summary>
        /// Routed-event handler whose only work is to call InitResizeThumbs, so the resize thumbs
        /// are set up again whenever the event it is attached to fires.
        /// </summary>
        private void ci(object s, RoutedEventArgs e)
        {
            InitResizeThumbs();
        }

        /// <summary>
        /// Plain data holder for the fields read from an ID card. Every field is a string,
        /// including the birth date and the validity period.
        /// </summary>
        public class IdCardInfo
        {
            /// <summary>
            /// All fields are strings, so no date or number format is enforced here.
            /// </summary>
            public string Name { get; set; }
            public string Sex { get; set; }
            public string Nationality { get; set; }
            public string IdNumber { get; set; }
            public string Birth { get; set; }
            public string Address { get; set; }
            public string Department { get; set; }
            /// <summary>
            /// The start and end dates of validity share one string field, so callers must split it
            /// themselves.
            /// </summary>
            public string EffectDateandExpireDate { get; set; }
        }
        /// <summary>
        /// Property names are lowercase to match the keys of the recognition JSON. Newtonsoft.Json
        /// maps them by name, so renaming one leaves it null after deserialisation.
        /// </summary>
        public class RootObject
        {
            //成员都是嵌套类型（表格类）
            public Page[] pages { get; set; }
        }

        //Page类
        public class Page
        {

            /// <summary>
            /// An array, so it is null when the key is absent from the JSON and empty when the list
            /// is present but has no entries. Callers must check both cases.
            /// </summary>
            public Line[] lines { get; set; }
        }

        //文本行类
        public class Line
        {
            /// <summary>
            /// One recognised line of text. It can be null when the JSON entry has no text key.
            /// </summary>
            public string text { get; set; }
        }

        //表格数据类最外面的类型，最顶层
        public class ExcelObject
        {
            //成员都是嵌套类型
            public ExcelPage[] excelpages { get; set; }
        }

        /// <summary>
        /// A page of table results. It holds the loose text lines and the detected tables, and each
        /// list may be null when its key is missing.
        /// </summary>
        public class ExcelPage
        {
            /// <summary>
            /// The names excellines, exceltext and excelpages must match the JSON keys exactly, as
            /// for the text classes above.
            /// </summary>
            public ExcelLine[] excellines { get; set; }
            public TableWithoutLine[] tables { get; set; }

        }
        public class ExcelLine
        {
            public string exceltext { get; set; }
        }
        /// <summary>
        /// Holds one detected table: its row and column sizes, its cells, its counts and its
        /// position. The values are integers as delivered in the JSON.
        /// </summary>
        public class TableWithoutLine
        {
            public int[] height_of_rows { get; set; }
            public int[] width_of_cols { get; set; }
            /// <summary>
            /// A jagged array, so each row may have a different number of cells, and merged cells
            /// are described by the start and end indices of each cell.
            /// </summary>
            public Table_Cell[][] table_cells { get; set; }

            /// <summary>
            /// The table_rows and table_cols counts are separate values and are not checked here
            /// against the lengths of the arrays above.
            /// </summary>
            public int table_rows { get; set; }

            public int table_cols { get; set; }

            /// <summary>
            /// Position is a bare int array. Its layout is whatever the JSON provides, and no
            /// length is enforced.
            /// </summary>
            public int[] position { get; set; }

            //表格中的文本
            public ExcelLine[] Tablelines { get; set; }

        }
        /// <summary>
        /// One table cell. It spans from start_row/start_col to end_row/end_col, so a cell covering
        /// a single grid position has start equal to end.
        /// </summary>
        public class Table_Cell
        {
            public int start_row { get; set; }

            public int start_col { get; set; }
            public int end_row { get; set; }
            public int end_col { get; set; }
            /// <summary>
            /// The text inside the cell. It may be null when the cell is empty in the JSON.
            /// </summary>
            public string tabletext { get; set; }

        }

        //PDF类
        public class PDFObject
        {
            /// <summary>
            /// Response of the PDF conversion. The property names match the JSON keys, so
            /// x_request_id keeps its underscores.
            /// </summary>
            public string message { get; set; }
            public string x_request_id { get; set; }
            /// <summary>
            /// The result is kept as a raw string, and any further parsing falls to the caller.
            /// </summary>
            public string result { get; set; }
        }

        /// <summary>
        /// These delegate types fix the signatures of the callbacks that carry device, capture and
        /// conversion events. A handler must match its delegate's signature exactly.
        /// </summary>
        private delegate void HidDeviceCmdDelegate(int cmd);
        private delegate void ImageSizeCheckDelegate(int sw, int sh);
        /// <summary>
        /// Buffers arrive as IntPtr, so whoever receives one must copy the data before the native
        /// memory is released or reused.
        /// </summary>
        private delegate void MultiCutProDelegate(IntPtr buf, bool finish);
        private delegate void MyInvoke();
        public delegate void PaperDelegate(int Resule);
        private delegate void PdfProDelegate(string path, bool isOver);
        public delegate void ProDelegate(string path, string extension, string url);
        private delegate void RecordProDelegate(int pts);
        private delegate void ShowToUIDelegate(string filepath, int sw, int sh, bool showflag);
        /// <summary>
        /// The format tells the handler how to read buf, so the buffer and the format value must be
        /// passed together.
        /// </summary>
        private delegate void StillShootProDelegate(IntPtr buf, int format);
        private delegate void UsbCheckProDelegate(int in_out, int deviceType);
        /// <summary>
        /// The frame buffer comes with its width and height in pixels. The handler needs both to
        /// interpret the raw memory.
        /// </summary>
        private delegate void VideoStreamProDelegate(IntPtr buf, int w, int h);
        private delegate void WiseCaptureProDelegate(int SteadyFlag, int SteadyCount, int cmpFrame);
        private delegate void ZhanpingProDelegate(int result, int bSingleDouble, IntPtr leftPath, IntPtr rightPath, int format);
        public delegate void pDelegate(string path);
        public delegate void proDelegate(string path, string extension);
    }

    /// <summary>
    /// One thumbnail entry in the file lists. FilePath locates the file on disk, while FileName is
    /// kept separately for display.
    /// </summary>
    public class PreviewItem
    {
        public System.Windows.Media.ImageSource SourceImage { get; set; }
        /// <summary>
        /// Selection state is stored on each item, so select-all and delete work from this flag
        /// rather than from the list box selection alone.
        /// </summary>
        public bool IsSelect { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        /// <summary>
        /// Order is a string, so sorting on it compares text: "10" sorts before "2" unless the
        /// values are padded or parsed.
        /// </summary>
        public string Order { get; set; }
    }
}
