/*
 * Lets the user keep a named list of seal or signature images. On load it reads the name list text
 * file for the chosen kind, fills the list box and previews the first name's PNG from the shared
 * image folder. Adding copies a picked PNG into that folder under the typed name; deleting removes
 * the name and, unless the other kind's list also holds it, the image. SealNameList or
 * SignNameList mirrors the list box for the active kind, and each change is written back to its
 * text file and to the matching combo box on the owner MainWindow, which every handler casts Owner
 * to.
 */
using JALDEFEN.Msgbox;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JALDEFEN.AddSeal
{
    /// <summary>
    /// AddSealDialog.xaml 的交互逻辑
    /// </summary>
    public partial class AddSealDialog : Window
    {
        /// <summary>
        /// Chooses which kind the dialog edits: true for seals, false for signatures. It must be
        /// set before the window loads, because Window_Loaded reads it to pick the text file, the
        /// button caption and the name list, and the later handlers keep branching on it.
        /// </summary>
        public bool isSealType = false;     //设置是印章还是签名

        /// <summary>
        /// Seal names in file order; writeSealTxtFile writes this list out line by line, so its
        /// order becomes the file order.
        /// </summary>
        private List<string> SealNameList = new List<string>();     //印章名称集合
        /// <summary>
        /// Same role for signatures, written out by writeSignTxtFile; only the list matching
        /// isSealType is filled in one dialog instance.
        /// </summary>
        private List<string> SignNameList = new List<string>();     //签名名称集合

        /// <summary>
        /// 构造
        /// </summary>
        public AddSealDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MainWindow WIN = (MainWindow)this.Owner;

            UiHelper.AddSealFormUiSkinChange(WIN);     //窗体皮肤改变

            try
            {
                //设置语言
                ResourceDictionary Lang = null;                                  //创建属性资源字典
                // The language dictionary replaces any merged dictionaries so the dialog's
                // resource keys, such as the button caption set below, resolve in the selected
                // language; when no dictionary comes back the existing resources stay.
                Lang = CfgHandle.GetResourceDictionary(CfgHandle.pLangusge);    //获取语言资源字典
                if (Lang != null)                                                //加载对应语言文件
                {
                    if (this.Resources.MergedDictionaries.Count > 0)
                    {
                        this.Resources.MergedDictionaries.Clear();
                    }
                    this.Resources.MergedDictionaries.Add(Lang);
                }

                // The preview is cleared first so that a kind with no list file, or an empty one,
                // shows no image.
                SealImage.Source = null;
                System.GC.Collect();
                if (isSealType)     //印章类型
                {
                    // The button caption is bound by resource key, so it follows the language
                    // dictionary merged above.
                    this.Bt_AddSeal.SetResourceReference(Button.ContentProperty, "BTtxt_SelectSeal");   //载入印章

                    if (File.Exists(WIN.ContractMod.SealTxtPath))
                    {
                        SealNameList.Clear();
                        signsealList.Items.Clear();

                        // Each line, empty ones included, becomes one entry in both the name list
                        // and the list box; a file holding the lines A and B gives entries A and B
                        // and previews SignSealFolderPath\A.png.
                        StreamReader sr = new StreamReader(WIN.ContractMod.SealTxtPath);
                        String line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            string tempStr = line.ToString();
                            SealNameList.Add(tempStr);
                            signsealList.Items.Add( tempStr);
                        }
                        sr.Close();
                        if (signsealList.Items.Count > 0 && SealNameList.Count > 0)
                        {
                            // Seal and signature images share SignSealFolderPath, each stored as
                            // the name plus ".png".
                            string signsealImgPath = WIN.ContractMod.SignSealFolderPath + "\\" +  SealNameList[0] + ".png";
                            SealImage.Source = CfgHandle.CreateImageSourceThumbnia(signsealImgPath, 100, 100);
                        }
                    }
                }
                else
                {
                    this.Bt_AddSeal.SetResourceReference(Button.ContentProperty, "BTtxt_SelectSign");   //载入签名

                    if (File.Exists(WIN.ContractMod.SignTxtPath))
                    {
                        SignNameList.Clear();
                        signsealList.Items.Clear();

                        // The signature branch mirrors the seal branch but reads SignTxtPath into
                        // SignNameList.
                        StreamReader sr = new StreamReader(WIN.ContractMod.SignTxtPath);
                        String line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            string tempStr = line.ToString();
                            SignNameList.Add(tempStr);
                            signsealList.Items.Add(tempStr);
                        }
                        sr.Close();
                        if (signsealList.Items.Count > 0 && SignNameList.Count > 0)
                        {
                            string signsealImgPath = WIN.ContractMod.SignSealFolderPath + "\\" + SignNameList[0] + ".png";
                            SealImage.Source = CfgHandle.CreateImageSourceThumbnia(signsealImgPath, 100, 100);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 窗体关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Clears the shared CfgHandle flag when the window closes, so code that checks it sees
            // the dialog as no longer running.
            CfgHandle.pAddSealWindowHaveRun = false;
        }

        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {          
            // Dragging on the grid with the left button held moves the window.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        /// <summary>
        /// 鼠标移动进入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void closebt_MouseEnter(object sender, MouseEventArgs e)
        {
            // Skin types 0 and 2 use the plain hover image and 1 and 3 the _B variant; any other
            // skin value leaves the image as it is.
            if (CfgHandle.SkinType == 0)
            {
                this.closebt.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/Images/close_i.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 1)
            {
                this.closebt.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/Images/close_i_B.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)
            {
                this.closebt.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/Images/close_i.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 3)
            {
                this.closebt.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/Images/close_i_B.png", UriKind.Relative));
            }
        }

        /// <summary>
        /// 鼠标移动离开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void closebt_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores the normal close image with the same skin mapping as on mouse enter.
            if (CfgHandle.SkinType == 0)
            {
                this.closebt.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/Images/close_n.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 1)
            {
                this.closebt.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/Images/close_n_B.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)
            {
                this.closebt.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/Images/close_n.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 3)
            {
                this.closebt.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/Images/close_n_B.png", UriKind.Relative));
            }
        }

        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void closebt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 鼠标左键按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sealList_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// 鼠标所选项改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sealList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                MainWindow WIN = (MainWindow)this.Owner;

                // The image path is built from the selected name. When the selection is cleared,
                // as after a delete, SelectedItem is null, the ToString call throws before the
                // preview is touched and the catch ends the handler.
                int selectIndex = signsealList.SelectedIndex;
                string signsealImgPath = WIN.ContractMod.SignSealFolderPath + "\\" + signsealList.SelectedItem.ToString() + ".png";

                SealImage.Source = null;
                System.GC.Collect();
                SealImage.Source = CfgHandle.CreateImageSourceThumbnia(signsealImgPath, 100, 100);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 菜单-删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Menu_Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MainWindow WIN = (MainWindow)this.Owner;

                int selectIndex = signsealList.SelectedIndex;
                string SelSignsealName = signsealList.SelectedItem.ToString();

                string signsealImgPath = WIN.ContractMod.SignSealFolderPath + "\\" + SelSignsealName + ".png";
                // Seals and signatures share one image folder, so the PNG is deleted only when the
                // other kind's name file does not list the same name; a seal named X that is also
                // listed as a signature keeps X.png.
                string otherTxtPath = isSealType ? WIN.ContractMod.SignTxtPath : WIN.ContractMod.SealTxtPath;
                bool usedByOther = File.Exists(otherTxtPath) && Array.IndexOf(File.ReadAllLines(otherTxtPath), SelSignsealName) >= 0;
                if (File.Exists(signsealImgPath) && !usedByOther)
                {
                    File.Delete(signsealImgPath);
                }

                // Only the first matching name is removed, so a duplicate line read from the file
                // stays in the list and is written back.
                if (isSealType)     //印章类型
                {
                    for (int i = 0; i < SealNameList.Count; i++)
                    {
                        if (SealNameList[i] == SelSignsealName)
                        {
                            SealNameList.RemoveAt(i);
                            break;
                        }
                    }
                }
                else            //签名类型
                {
                    for (int i = 0; i < SignNameList.Count; i++)
                    {
                        if (SignNameList[i] == SelSignsealName)
                        {
                            SignNameList.RemoveAt(i);
                            break;
                        }
                    }
                }

                // Removing the selected item changes the list box selection, which raises
                // sealList_SelectionChanged before the text file is rewritten.
                signsealList.Items.Remove(signsealList.SelectedItem);
                if (isSealType)
                {
                    // The text file is rewritten from the updated name list, then the first
                    // matching name is dropped from the main window's seal combo box.
                    writeSealTxtFile(WIN);

                    for (int i = 0; i < WIN.ContractMod.SealCbBox.Items.Count; i++)
                    {
                        if (WIN.ContractMod.SealCbBox.Items[i].ToString() == SelSignsealName)
                        {
                            WIN.ContractMod.SealCbBox.Items.RemoveAt(i);
                            break;
                        }
                    }
                    // When one or no combo entry remains, the main window's seal image is
                    // deselected, redrawn and cleared, and index 0 is selected.
                    if (WIN.ContractMod.SealCbBox.Items.Count <= 1)
                    {
                        WIN.SealImg.IsSelect = false;
                        WIN.SealImg.InvalidateVisual();
                        WIN.SealImg.Source = null;
                        WIN.ContractMod.SealCbBox.SelectedIndex = 0;
                    }
                }
                else
                {
                    // Signature branch: the same steps against SignTxtPath, SignCbBox and SignImg.
                    writeSignTxtFile(WIN);

                    for (int i = 0; i < WIN.ContractMod.SignCbBox.Items.Count; i++)
                    {
                        if (WIN.ContractMod.SignCbBox.Items[i].ToString() == SelSignsealName)
                        {
                            WIN.ContractMod.SignCbBox.Items.RemoveAt(i);
                            break;
                        }
                    }
                    if (WIN.ContractMod.SignCbBox.Items.Count <= 1)
                    {
                        WIN.SignImg.IsSelect = false;
                        WIN.SignImg.InvalidateVisual();
                        WIN.SignImg.Source = null;
                        WIN.ContractMod.SignCbBox.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 添加印章/签名按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bt_AddSeal_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MainWindow WIN = (MainWindow)this.Owner;

                // An empty name shows message 28 and returns before any file dialog opens.
                if (SealNameTextBox.Text == "")
                {
                    MsgDialog msgBoxDialog = new MsgDialog();
                    msgBoxDialog.TipsIndex = 28;
                    msgBoxDialog.Owner = WIN;
                    msgBoxDialog.Topmost = true;
                    msgBoxDialog.ShowDialog();
                    return;
                }

                OpenFileDialog ofd = new OpenFileDialog();
                ofd.InitialDirectory = CfgHandle.FolderPath;
                ofd.Filter = "All File|*.png|PNG|*.png";
                ofd.Multiselect = false;

                if ((bool)ofd.ShowDialog())
                {
                    string signsealName = SealNameTextBox.Text;
                    string signsealImgPath = WIN.ContractMod.SignSealFolderPath + "\\" + signsealName + ".png";
                    // If the picked file already is the target path, compared as full paths
                    // ignoring case, the delete and copy are skipped; otherwise deleting first
                    // would remove the source itself. An existing image under the same name is
                    // replaced.
                    if (!string.Equals(Path.GetFullPath(ofd.FileName), Path.GetFullPath(signsealImgPath), StringComparison.OrdinalIgnoreCase))
                    {
                        if (File.Exists(signsealImgPath))   //重复则删除
                        {
                            File.Delete(signsealImgPath);
                        }
                        File.Copy(ofd.FileName, signsealImgPath);
                    }
                    
                    //txt文件
                    bool isRepeat = false;
                    // A name already in the list box only gets its image replaced; a new name is
                    // appended to the list box, the name list, the text file and the main window's
                    // combo box.
                    for (int i = 0; i < signsealList.Items.Count; i++)
                    {
                        if (signsealName == signsealList.Items[i].ToString())
                        {
                            isRepeat = true;
                            break;
                        }
                    }
                    if (!isRepeat)
                    {
                        signsealList.Items.Add(signsealName);
                        if (isSealType)     //印章类型
                        {
                            SealNameList.Add(signsealName);
                            writeSealTxtFile(WIN);

                            WIN.ContractMod.SealCbBox.Items.Add(signsealName);
                        }
                        else
                        {
                            SignNameList.Add(signsealName);
                            writeSignTxtFile(WIN);

                            WIN.ContractMod.SignCbBox.Items.Add(signsealName);
                        }
                    }

                    SealImage.Source = null;
                    // The preview shows the image now stored under the typed name.
                    SealImage.Source = CfgHandle.CreateImageSourceThumbnia(signsealImgPath, 100, 100);
                    // The last combo entry is selected: after appending a new name that is the new
                    // name, but for a repeated name it is whichever entry was last.
                    if (isSealType)     //印章类型
                    {
                        if (WIN.ContractMod.SealCbBox.Items.Count > 0)
                        {
                            WIN.ContractMod.SealCbBox.SelectedIndex = (WIN.ContractMod.SealCbBox.Items.Count - 1);
                        }
                    }
                    else
                    {
                        if (WIN.ContractMod.SignCbBox.Items.Count > 0)
                        {
                            WIN.ContractMod.SignCbBox.SelectedIndex = (WIN.ContractMod.SignCbBox.Items.Count - 1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 彻底确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bt_ok_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MainWindow WIN = (MainWindow)this.Owner;

                // OK writes the active kind's name list to its file once more and closes; an
                // exception while writing leaves the dialog open.
                if (isSealType)     //印章类型
                {
                    writeSealTxtFile(WIN);
                }
                else
                {
                    writeSignTxtFile(WIN);
                }               

                this.Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 写印章txt文件
        /// </summary>
        /// <param name="WIN"></param>
        private void writeSealTxtFile(MainWindow WIN)
        {
            // Rewrites the whole seal name file from SealNameList, one name per line, and an empty
            // list leaves an empty file. Deleting first means FileMode.OpenOrCreate starts from a
            // new empty file, so no tail of older, longer content remains.
            if (File.Exists(WIN.ContractMod.SealTxtPath))
            {
                File.Delete(WIN.ContractMod.SealTxtPath);       //删除文件
            }

            using (FileStream fs = new FileStream(WIN.ContractMod.SealTxtPath, FileMode.OpenOrCreate, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    for (int i = 0; i < SealNameList.Count; i++)
                    {
                        sw.BaseStream.Seek(0, SeekOrigin.End);
                        sw.WriteLine(SealNameList[i]);
                    }

                    sw.Flush();
                    sw.Close();
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// 写签名txt文件
        /// </summary>
        private void writeSignTxtFile(MainWindow WIN)
        {
            // Same rewrite for SignTxtPath from SignNameList.
            if (File.Exists(WIN.ContractMod.SignTxtPath))
            {
                File.Delete(WIN.ContractMod.SignTxtPath);       //删除文件
            }

            using (FileStream fs = new FileStream(WIN.ContractMod.SignTxtPath, FileMode.OpenOrCreate, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    for (int i = 0; i < SignNameList.Count; i++)
                    {
                        sw.BaseStream.Seek(0, SeekOrigin.End);
                        sw.WriteLine(SignNameList[i]);
                    }

                    sw.Flush();
                    sw.Close();
                    fs.Close();
                }
            }
        }       
    }
}
