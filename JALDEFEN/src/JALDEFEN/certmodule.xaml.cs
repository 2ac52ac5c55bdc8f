/*
 * Keeps a settings panel for capturing certificates in step with the shared CfgHandle.CertParmObj
 * config, the CameraHelp device calls and controls on the owning MainWindow. UserControl_Loaded
 * copies the stored values into the combo boxes, and only after that subscribes the change
 * handlers and sets isCanDo. From then on each handler writes its new selection back to the
 * config, pushes it to the camera chosen in the main window's DevNameCbBox, and updates the shoot
 * button caption and related panels. ModuleChangeEvent replays every handler in a fixed order to
 * reapply the stored config. GetCapturePath builds the output file name from the same config.
 */
using System;
using System.Windows;


using System.Windows.Controls;

using System.Drawing.Imaging;


namespace comet
{
    /// <summary>
    /// CertModule.xaml 的交互逻辑
    /// </summary>
    public partial class CertModule : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Holds the last path built by GetCapturePath; a failure while building the path leaves it
        /// unchanged.
        /// </summary>
        public String currentCapturePath = "";

        public String aCardPath = "";
        public String bCardPath = "";
            
        /// <summary>
        /// Stays false until UserControl_Loaded finishes, so any handler called before then returns
        /// at once and changes neither the config nor the camera.
        /// </summary>
        private bool isCanDo;

        public CertModule()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The SelectedIndex assignments here run before the handlers are subscribed below, so
            // filling the panel does not echo the values back to the camera. CutType and ColorMode
            // are used as stored, without a range check.
            CutTypeCbBox.SelectedIndex = CfgHandle.CertParmObj.CutType;

            // An out-of-range Format falls back to 0 and is written back to the config; for
            // example, a stored 7 with four items becomes 0.
            if ((CfgHandle.CertParmObj.Format >= FormatCbBox.Items.Count) || CfgHandle.CertParmObj.Format < 0)
            {
                CfgHandle.CertParmObj.Format = 0;
            }
            FormatCbBox.SelectedIndex = CfgHandle.CertParmObj.Format;

            ColorModeCbBox.SelectedIndex = CfgHandle.CertParmObj.ColorMode;

            // An out-of-range NameType falls back to 1, which is the timestamp naming in
            // GetCapturePath, rather than to 0.
            if ((CfgHandle.CertParmObj.NameType >= NameTypeCbBox.Items.Count) || CfgHandle.CertParmObj.NameType < 0)
            {
                CfgHandle.CertParmObj.NameType = 1;
            }
            NameTypeCbBox.SelectedIndex = CfgHandle.CertParmObj.NameType;

            PrefixTextBox.Text = CfgHandle.CertParmObj.Prefix;

            // An ExcelModel above 3 is reset to 0, so only the values 0 to 3 reach the combo box.
            if (CfgHandle.CertParmObj.ExcelModel > (byte)3)
            {
                CfgHandle.CertParmObj.ExcelModel = 0;
            }
            ExcelModelCbBox.SelectedIndex = CfgHandle.CertParmObj.ExcelModel;

            CutTypeCbBox.SelectionChanged += CutTypeCbBoxChanged;
            FormatCbBox.SelectionChanged += FormatCbBoxChanged;
            ColorModeCbBox.SelectionChanged += ColorModeCbBoxChanged;
            NameTypeCbBox.SelectionChanged +=NameTypeCbBoxChanged ;
            ExcelModelCbBox.SelectionChanged += ExcelModeleCbBoxChanged;

            // Set before ModuleChangeEvent, because that method works through the handlers, which
            // return early while this is false.
            isCanDo = true;
            if (CfgHandle.iModuleType == 5)
            {
                ModuleChangeEvent();
            }
        }

        private void ExcelModeleCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            MainWindow w = (MainWindow)Window.GetWindow(this);   //获得所属窗口

            // Only stores the choice; no camera call is made for this setting.
            CfgHandle.CertParmObj.ExcelModel = ExcelModelCbBox.SelectedIndex;
        }


        private void CutTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            MainWindow w = (MainWindow)Window.GetWindow(this);   //获得所属窗口

            CfgHandle.CertParmObj.CutType = CutTypeCbBox.SelectedIndex;


            // The camera is addressed by its index in the main window's device list, so the device
            // combo box must already have a selection.
            int indexer = w.DevNameCbBox.SelectedIndex;
            CameraHelp.SetCutType(indexer, CfgHandle.CertParmObj.CutType);

            // Any cut type other than 2 clears the manual cut mark with an empty rectangle and
            // hides it. Type 2 calls the main window's cut button handler directly, with null
            // arguments.
            if (CfgHandle.CertParmObj.CutType != 2)
            {
                if(w.ManualCutMark.Visibility == Visibility.Visible )
                {
                    Rect iRc = new Rect(0, 0, 0, 0);
                    w.ManualCutMark.UpdateMarkAndRegion(iRc);
                    w.ManualCutMark.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                w.tool_ctl.bt_cut_Click(null, null); 
            }
        }


        private void FormatCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }

            CfgHandle.CertParmObj.Format = FormatCbBox.SelectedIndex;
            MainWindow w = (MainWindow)Window.GetWindow(this);   //获得所属窗口

            int indexer = w.DevNameCbBox.SelectedIndex;

            // Maps the panel's format index to the camera's format code: 0 and 2 send 0, and 1
            // sends 2. Format 3 sends nothing, so the camera keeps its previous code.
            if ((CfgHandle.CertParmObj.Format == 2) || (CfgHandle.CertParmObj.Format == 0))
            {
                CameraHelp.SetFormatType(indexer, 0); 
            }
            else if (CfgHandle.CertParmObj.Format == 1)
            {
                CameraHelp.SetFormatType(indexer, 2);
            }

            // The Excel model choice applies only to Format 2 and 3, so it is disabled for 0 and
            // 1.
            if ((CfgHandle.CertParmObj.Format == 0) || (CfgHandle.CertParmObj.Format == 1))
            {
                ExcelModelCbBox.IsEnabled = false;
            }
            else
            {
                ExcelModelCbBox.IsEnabled = true;
            }


            // The caption depends on three gates: IsExistIdCardModule() returns 0, Combine is
            // unchecked and pLangusge is 0. With all three, Format 3 shows BTtxt_CardRecog through
            // either branch. For example, Format 3 with NameType 1 fails the first test and
            // matches the second. Format 2, or NameType 2, gives BTtxt_ShootCardRecog. Anything
            // else shows BTtxt_Shoot.
            if ((CameraHelp.IsExistIdCardModule() == 0) && (CombineCheckBox.IsChecked == false) && (CfgHandle.pLangusge == 0)
                && ((CfgHandle.CertParmObj.Format == 2) || (CfgHandle.CertParmObj.NameType == 2)))
            {
                if (CfgHandle.CertParmObj.Format == 3)
                {
                    w.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_CardRecog");
                }
                else
                {
                    w.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_ShootCardRecog");
                }
            }
            else if ((CameraHelp.IsExistIdCardModule() == 0) && (CombineCheckBox.IsChecked == false) && (CfgHandle.pLangusge == 0)
                && (CfgHandle.CertParmObj.Format == 3))
            {
                w.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_CardRecog");
            }
            else
            {
                 w.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_Shoot");
            }

            // Formats 0 and 1 hide the info window; this handler never makes it visible again.
            if ((CfgHandle.CertParmObj.Format == 0) || (CfgHandle.CertParmObj.Format == 1))
            {
                w.iIdInfoWindow.Visibility = Visibility.Hidden;
            }
            

            // Format 3 forces Combine off and greys it out, using a colour key that depends on the
            // skin. Other formats re-enable it, and a SkinType outside 0 to 3 leaves the
            // foreground as it was.
            if (CfgHandle.CertParmObj.Format == 3)
            {
                CombineCheckBox.IsChecked = false;
                CombineCheckBox.IsEnabled = false;
                if (CfgHandle.SkinType != 3)
                {
                    CombineCheckBox.SetResourceReference(System.Windows.Controls.CheckBox.ForegroundProperty, "UnEnableColor");
                }
                else
                {
                    CombineCheckBox.SetResourceReference(System.Windows.Controls.CheckBox.ForegroundProperty, "UnEnableColorEx");
                }
            }
            else
            {
                CombineCheckBox.IsEnabled = true;
                if (CfgHandle.SkinType == 0)
                {
                    CombineCheckBox.SetResourceReference(System.Windows.Controls.CheckBox.ForegroundProperty, "ModuleBtTxtDownColA");
                }
                else if (CfgHandle.SkinType == 1)
                {
                    CombineCheckBox.SetResourceReference(System.Windows.Controls.CheckBox.ForegroundProperty, "ModuleBtTxtUpColB");
                }
                else if (CfgHandle.SkinType == 2)
                {
                    CombineCheckBox.SetResourceReference(System.Windows.Controls.CheckBox.ForegroundProperty, "ModuleBtTxtUpColC");
                }
                else if (CfgHandle.SkinType == 3)
                {
                    CombineCheckBox.SetResourceReference(System.Windows.Controls.CheckBox.ForegroundProperty, "ModuleBtTxtDownColD");
                }
            }      
        }

        private void ColorModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }

            CfgHandle.CertParmObj.ColorMode = ColorModeCbBox.SelectedIndex;

            MainWindow w = (MainWindow)Window.GetWindow(this);   //获得所属窗口


            int indexer = w.DevNameCbBox.SelectedIndex;
            // Sends the stored colour mode to the selected device without changing it.
            CameraHelp.SetColorType(indexer, CfgHandle.CertParmObj.ColorMode);
        }


        private void NameTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }

            CfgHandle.CertParmObj.NameType = NameTypeCbBox.SelectedIndex;
            MainWindow w = (MainWindow)Window.GetWindow(this);   //获得所属窗口

            // Uses the same caption rules as FormatCbBoxChanged, so changing either the name type
            // or the format gives the same caption for the same config.
            if ((CameraHelp.IsExistIdCardModule() == 0) && (CombineCheckBox.IsChecked == false) && (CfgHandle.pLangusge == 0)
                && ((CfgHandle.CertParmObj.Format == 2) || (CfgHandle.CertParmObj.NameType == 2)))
            {
                if (CfgHandle.CertParmObj.Format == 3)
                {
                    w.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_CardRecog");
                }
                else
                {
                    w.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_ShootCardRecog");
                }
            }
            else if ((CameraHelp.IsExistIdCardModule() == 0) && (CombineCheckBox.IsChecked == false) && (CfgHandle.pLangusge == 0)
                && (CfgHandle.CertParmObj.Format == 3))
            {
                w.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_CardRecog");
            }
            else
            {
                w.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_Shoot");
            }

            // The info window is hidden only when NameType is not 2 and Format is 0 or 1; for
            // example, NameType 2 with Format 0 leaves it as it is.
            if (CfgHandle.CertParmObj.NameType != 2)
            {
                if ((CfgHandle.CertParmObj.Format == 0) || (CfgHandle.CertParmObj.Format == 1))
                {
                    w.iIdInfoWindow.Visibility = Visibility.Hidden;
                }
            }
        }


        private void CombineCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }

            MainWindow w = (MainWindow)Window.GetWindow(this);   //获得所属窗口
            // Sets the shared flag that GetCapturePath reads to switch to timestamp-only names.
            CfgHandle.iCardCombine = true;
            w.CombinePanel.Visibility = Visibility.Visible;

            // iCardCount picks the prompt: 0 asks for the front side, and any other count asks for
            // the back.
            if (CfgHandle.iCardCount == 0)
            {
                w.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_TakeFront");
            }
            else
            {
                w.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_TakeBack");
            } 
        }

        private void CombineCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }

            MainWindow w = (MainWindow)Window.GetWindow(this);   //获得所属窗口

            CfgHandle.iCardCombine = false;
            w.CombinePanel.Visibility = Visibility.Collapsed; 
            // Resets the caption and clears both card previews, then works out the caption again
            // below. The later chain therefore has the final say.
            w.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_Shoot");
             
            w.CardImgA.Source = null;
            w.CardImgB.Source = null;

            // Format 3 with NameType 2 matches this first branch and gets BTtxt_ShootCardRecog,
            // because this branch has no inner Format 3 test.
            if ((CameraHelp.IsExistIdCardModule() == 0) && (CombineCheckBox.IsChecked == false) && (CfgHandle.pLangusge == 0)
                && ((CfgHandle.CertParmObj.Format == 2) || (CfgHandle.CertParmObj.NameType == 2)))
            {
                w.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_ShootCardRecog");
            }
            else if ((CameraHelp.IsExistIdCardModule() == 0) && (CombineCheckBox.IsChecked == false) && (CfgHandle.pLangusge == 0)
                && (CfgHandle.CertParmObj.Format == 3))
            {
                w.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_CardRecog");
            }
            else
            {
                w.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_Shoot"); 
            }
        }

        //去黑边
        private void DelEgCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            // Stores the choice and also sends it to CameraHelp, which takes no device index here.
            CfgHandle.CertParmObj.DelBlackEdge = true;
            CameraHelp.SetDeleteBlackEdge(true);
        }

        private void DelEgCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.CertParmObj.DelBlackEdge = false;
            CameraHelp.SetDeleteBlackEdge(false);
        }

        public String GetCapturePath(ref String tmpPhotoPath, ref String leftPhotoPath, ref String rightPhotoPath)
        {
            MainWindow myMainWindow1 = (MainWindow)Window.GetWindow(this);   //获得所属窗口
            String certPath = "";

            try
            {
                String photoType = ".jpg";
                // Picks the extension from the format: 0 and 2 give .jpg, 1 gives .png and 3 gives
                // .xls. Any other value keeps the .jpg default.
                if ((CfgHandle.CertParmObj.Format == 2) || (CfgHandle.CertParmObj.Format == 0))
                {
                    photoType = ".jpg";
                }
                else if (CfgHandle.CertParmObj.Format == 1)
                {
                    photoType = ".png";
                }
                else if (CfgHandle.CertParmObj.Format == 3)
                {
                    photoType = ".xls";
                }

                // A 17-digit timestamp that runs from the year to the milliseconds, so two
                // captures in the same second still get different names.
                string ymdhmsStr = DateTime.Now.ToString("yyyyMMddHHmmssfff");

                // Combine mode always uses a timestamp name and returns before the NameType rules
                // are applied.
                if (CfgHandle.iCardCombine)
                {
                    certPath = CfgHandle.FolderPath + "\\" + ymdhmsStr + photoType;
                    currentCapturePath = certPath;
                    return certPath; 
                }

                // NameType 0 joins the prefix text and FileNumber, formatted by SuffixSupplyZero
                // with the argument 4. NumberToFront is called only after the path is built, so
                // this capture uses the number as it was before the call.
                if (CfgHandle.CertParmObj.NameType == 0)               //1.自定义前缀2015000X
                {
                    String fileNameEx = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                    certPath = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + fileNameEx + photoType;
                    CfgHandle.NumberToFront(myMainWindow1);
                }
                else if ((CfgHandle.CertParmObj.NameType == 1) || (CfgHandle.CertParmObj.NameType == 2))          //2.年月日时分秒毫秒
                {
                    certPath = CfgHandle.FolderPath + "\\" + ymdhmsStr + photoType;
                }
                else if (CfgHandle.CertParmObj.NameType == 3)          //3.自定义
                {
                    // NameType 3 uses the prefix text alone as the file name, so repeated captures
                    // with the same text produce the same path. An empty prefix falls back to the
                    // timestamp.
                    if (PrefixTextBox.Text == "")
                    {
                        certPath = CfgHandle.FolderPath + "\\" + ymdhmsStr + photoType;
                    }
                    else
                    {
                        certPath = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + photoType;
                    }
                }

                // A NameType outside 0 to 3 matches no branch, so the path and currentCapturePath
                // both end up empty.
                currentCapturePath = certPath;
            }
            catch (Exception)
            {
                // Returns whatever path was built before the exception, possibly empty, without
                // updating currentCapturePath.
                return certPath;
            }
            

            return certPath;
        }



        public void ModuleChangeEvent()
        {
            // Runs the handlers with null arguments to push the stored config to the camera and
            // the main window. They do nothing unless isCanDo is already true.
            CutTypeCbBoxChanged(null, null);

            FormatCbBoxChanged(null, null);

            ColorModeCbBoxChanged(null, null);
            
            NameTypeCbBoxChanged(null, null);

            // The box is set to the stored flag first, and then the matching handler is called
            // directly. This applies the state even if setting IsChecked raises no event.
            CombineCheckBox.IsChecked = CfgHandle.iCardCombine;
            if (CfgHandle.iCardCombine)
            {
                CombineCheckBox_Checked(null, null);
            }
            else
            {
                CombineCheckBox_Unchecked(null, null);
            }
            
 
            // Applies the stored black-edge setting to the box and to the camera the same way.
            DelEgCheckBox.IsChecked = CfgHandle.CertParmObj.DelBlackEdge;
            if (CfgHandle.CertParmObj.DelBlackEdge)
            {
                DelEgCheckBox_Checked(null ,null); 
            }
            else
            {
                DelEgCheckBox_Unchecked(null, null);
            }
           
            // Works out the caption one last time, because the Combine handlers above overwrite
            // it; for example, Combine unchecked with Format 3 ends on BTtxt_CardRecog.
            if ((CameraHelp.IsExistIdCardModule() == 0) && (CombineCheckBox.IsChecked == false) && (CfgHandle.pLangusge == 0)
                && ((CfgHandle.CertParmObj.Format == 2) || (CfgHandle.CertParmObj.NameType == 2)))
            {
                MainWindow myMainWindow1 = (MainWindow)Window.GetWindow(this);   //获得所属窗口
                if (CfgHandle.CertParmObj.Format == 3)
                {
                    myMainWindow1.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_CardRecog");
                }
                else
                {
                    myMainWindow1.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_ShootCardRecog");
                }
            }
            else if ((CameraHelp.IsExistIdCardModule() == 0) && (CombineCheckBox.IsChecked == false) && (CfgHandle.pLangusge == 0)
                && (CfgHandle.CertParmObj.Format == 3))
            {
                MainWindow myMainWindow1 = (MainWindow)Window.GetWindow(this);   //获得所属窗口
                myMainWindow1.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_CardRecog");
            }
            else
            {
                MainWindow myMainWindow1 = (MainWindow)Window.GetWindow(this);   //获得所属窗口
                myMainWindow1.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_Shoot"); 
            }
            // Called at the end of every replay, with false, whatever the stored config holds.
            CameraHelp.SetRecogTxtDirection(false);
        }

    }
}
