/*
 * Manages one of two name lists: seals when isSealType is true, signatures otherwise. Each list is
 * a text file of one name per line, with a PNG of that name in the owner's shared sign/seal
 * folder. Loading fills a private name list and the on-screen list box from the file. Adding
 * copies a picked PNG and appends its name. Deleting removes the name and, when the other list
 * does not use it, the PNG. Each change rewrites the file and updates the owner's combo box, so
 * the Owner must be a MainWindow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using comet.Msgbox;

namespace comet.AddSeal {
    /// <summary>
    /// AddSealDialog.xaml 的交互逻辑
    /// </summary>
    public partial class AddSealDialog : Window{
        /// <summary>
        /// Set by the caller before showing: true works on the seal list file and SealCbBox, false
        /// on the signature list file and SignCbBox, and every handler branches on it.
        /// </summary>
        public bool isSealType;
        /// <summary>
        /// In-memory copies of the list files, kept in the same order as signsealList; the write
        /// methods save these lists, not the list box items.
        /// </summary>
        private List<string> SealNameList = new List<string>();
        private List<string> SignNameList = new List<string>();
        public AddSealDialog() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Applies skin and language, then fills the list box from the file for the current mode
        /// and previews the first entry. The Owner cast sits outside the try, so a dialog shown
        /// without a MainWindow owner throws here instead of being silently ignored.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e){
            MainWindow win = (MainWindow)Owner;
            UiHelper.AddSealFormUiSkinChange(win); //皮肤变化
            try{
                ResourceDictionary langRd = null;
                langRd = CfgHandle.GetResourceDictionary(CfgHandle.pLangusge);
                // Replacing rather than adding keeps a single language dictionary, so the BTtxt_
                // keys set below resolve in the configured language.
                if (langRd != null) {
                    if (this.Resources.MergedDictionaries.Count > 0) {
                        this.Resources.MergedDictionaries.Clear();
                    }
                    this.Resources.MergedDictionaries.Add(langRd);
                }
                // Clears any earlier preview before a new one is loaded; if the list file does not
                // exist the image stays empty.
                SealImage.Source = null;
                GC.Collect();
      
                if (isSealType)
                {
                    // A resource reference rather than a fixed string, so the caption follows the
                    // language dictionary merged above.
                    Bt_AddSeal.SetResourceReference(ContentControl.ContentProperty, "BTtxt_SelectSeal");
                    if (File.Exists(win.ContractMod.SealTxtPath) == true)
                    {
                        // The private list and the list box are both cleared first so that they
                        // stay in step line for line.
                        SealNameList.Clear();
                        signsealList.Items.Clear();
                        StreamReader sr = new StreamReader(win.ContractMod.SealTxtPath);
                        string strSealName;
                        while ((strSealName = sr.ReadLine()) != null)
                        {
                            String strName = strSealName.ToString();
                            SealNameList.Add(strName);
                            signsealList.Items.Add(strName);
                        }
                        sr.Close();
                        if (signsealList.Items.Count > 0 && SealNameList.Count > 0)
                        {
                            // The preview path is folder + "\" + name + ".png"; a first line of
                            // "Boss" reads SignSealFolderPath\Boss.png as a 100 by 100 thumbnail.
                            String strPath = win.ContractMod.SignSealFolderPath + "\\" + SealNameList[0].ToString() + ".png";
                            SealImage.Source = CfgHandle.CreateImageSourceThumbnia(strPath, 100, 100, 0);
                        }
                    }
                }
                else
                {
                    // The signature branch mirrors the seal branch with SignTxtPath and
                    // SignNameList; images share one folder, so a seal and a signature with the
                    // same name use the same PNG.
                    Bt_AddSeal.SetResourceReference(ContentControl.ContentProperty, "BTtxt_SelectSign");
                    if (File.Exists(win.ContractMod.SignTxtPath) == true)
                    {
                        SignNameList.Clear();
                        signsealList.Items.Clear();
                        StreamReader sr = new StreamReader(win.ContractMod.SignTxtPath);
                        string strSignName;
                        while ((strSignName = sr.ReadLine()) != null)
                        {
                            String strName = strSignName.ToString();
                            SignNameList.Add(strName);
                            signsealList.Items.Add(strName);
                        }
                        sr.Close();
                        if (signsealList.Items.Count > 0 && SignNameList.Count > 0)
                        {
                            String strPath = win.ContractMod.SignSealFolderPath + "\\" + SignNameList[0].ToString() + ".png";
                            SealImage.Source = CfgHandle.CreateImageSourceThumbnia(strPath, 100, 100, 0);
                        }
                    }
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Clears the shared flag so that code reading pAddSealWindowHaveRun sees this dialog as no
        /// longer open.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e){
            CfgHandle.pAddSealWindowHaveRun = false;
        }

        private void Grid_MouseMove(object sender, MouseEventArgs e){
            // WPF only allows DragMove while the left button is down, so the check lets the
            // borderless window be dragged by its grid without throwing.
            if (e.LeftButton == MouseButtonState.Pressed) {
                this.DragMove();
            }
        }

        /// <summary>
        /// Skin types 0 and 2 use the plain hover icon and 1 and 3 the _B variant; any other value
        /// leaves the icon unchanged, and closebt_MouseLeave restores the matching _n image the
        /// same way.
        /// </summary>
        private void closebt_MouseEnter(object sender, MouseEventArgs e){
            if (CfgHandle.SkinType == 0) {
                closebt.Source = new BitmapImage(new Uri(@"/Images/close_i.png", UriKind.Relative));
            } else if (CfgHandle.SkinType == 1) {
                closebt.Source = new BitmapImage(new Uri(@"/Images/close_i_B.png", UriKind.Relative));
            } else if(CfgHandle.SkinType == 2){
                closebt.Source = new BitmapImage(new Uri(@"/Images/close_i.png", UriKind.Relative));
            } else if (CfgHandle.SkinType == 3) {
                closebt.Source = new BitmapImage(new Uri(@"/Images/close_i_B.png", UriKind.Relative));
            }
        }

        private void closebt_MouseLeave(object sender, MouseEventArgs e){
            if (CfgHandle.SkinType == 0) {
                closebt.Source = new BitmapImage(new Uri(@"/Images/close_n.png", UriKind.Relative));
            } else if (CfgHandle.SkinType == 1) {
                closebt.Source = new BitmapImage(new Uri(@"/Images/close_n_B.png", UriKind.Relative));
            } else if (CfgHandle.SkinType == 2) {
                closebt.Source = new BitmapImage(new Uri(@"/Images/close_n.png", UriKind.Relative));
            } else if (CfgHandle.SkinType == 3) {
                closebt.Source = new BitmapImage(new Uri(@"/Images/close_n_B.png", UriKind.Relative));
            }
        }

        private void closebt_MouseLeftButtonDown( object sender, MouseButtonEventArgs e ){
            this.Close();  //关闭 
        }

        private void sealList_MouseLeftButtonDown( object sender, MouseButtonEventArgs e ){
        }

        /// <summary>
        /// Shows the thumbnail of the newly selected name. When the selection becomes empty, for
        /// example after an item is removed, SelectedItem is null, the exception is caught and the
        /// preview is left as it was.
        /// </summary>
        private void sealList_SelectionChanged( object sender, SelectionChangedEventArgs e ){
            try {
                MainWindow win = (MainWindow)Owner;
                String strPath = win.ContractMod.SignSealFolderPath + "\\" + signsealList.SelectedItem.ToString() + ".png";
                SealImage.Source = null;
                GC.Collect();
                SealImage.Source = CfgHandle.CreateImageSourceThumbnia(strPath, 100, 100, 0);
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Deletes the selected name in the current mode. Neither argument is read, which is why
        /// Bt_del_Click can pass nulls; with nothing selected the first step throws and nothing
        /// changes.
        /// </summary>
        private void Menu_Delete_Click( object sender, RoutedEventArgs e ){
            try{
                MainWindow win = (MainWindow)Owner;
                string head = signsealList.SelectedItem.ToString(); ;
                string fileName = win.ContractMod.SignSealFolderPath + "\\" + head + ".png";
                // The other mode's list file is read fresh from disk, and an exact line match
                // there marks the shared PNG as still in use.
                string otherTxtPath = isSealType ? win.ContractMod.SignTxtPath : win.ContractMod.SealTxtPath;
                bool usedByOther = File.Exists(otherTxtPath) && Array.IndexOf(File.ReadAllLines(otherTxtPath), head) >= 0;
                // The image file goes first, unless the other list still uses it, then only the
                // first matching name is removed from each list.
                if (File.Exists(fileName) == true && !usedByOther)
                {
                    File.Delete(fileName);
                }
                if (isSealType)
                {
                    for (int i = 0; i < SealNameList.Count; i++)
                    {
                        if (SealNameList[i] == head)
                        {
                            SealNameList.RemoveAt(i);
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < SignNameList.Count; i++)
                    {
                        if (SignNameList[i] == head)
                        {
                            SignNameList.RemoveAt(i);
                            break;
                        }
                    }
                }
                // Removing the selected entry changes the selection and so runs
                // sealList_SelectionChanged.
                signsealList.Items.Remove(signsealList.SelectedItem);
                //文件重新写入
                if (isSealType)
                {
                    // Rewrites the list file from SealNameList, which no longer holds the name,
                    // then drops the first matching item from the main window's combo box.
                    writeSealTxtFile(win);

                    for (int i = 0; i < win.ContractMod.SealCbBox.Items.Count; i++)
                    {
                        if (win.ContractMod.SealCbBox.Items[i].ToString() == head)
                        {
                            win.ContractMod.SealCbBox.Items.RemoveAt(i);
                            break;
                        }
                    }
                    // When one or no item remains in the combo box, the main window's seal image
                    // is deselected and emptied and index 0 is selected.
                    if (win.ContractMod.SealCbBox.Items.Count <= 1)
                    {
                        win.SealImg.IsSelect = false;
                        win.SealImg.InvalidateVisual();
                        win.SealImg.Source = null;
                        win.ContractMod.SealCbBox.SelectedIndex = 0;
                    }
                }
                else
                {
                    writeSignTxtFile(win);

                    for (int i = 0; i < win.ContractMod.SignCbBox.Items.Count; i++)
                    {
                        if (win.ContractMod.SignCbBox.Items[i].ToString() == head)
                        {
                            win.ContractMod.SignCbBox.Items.RemoveAt(i);
                            break;
                        }
                    }
                    if (win.ContractMod.SignCbBox.Items.Count <= 1)
                    {
                        win.SignImg.IsSelect = false;
                        win.SignImg.InvalidateVisual();
                        win.SignImg.Source = null;
                        win.ContractMod.SignCbBox.SelectedIndex = 0;
                    }
                }
            }catch (Exception) {
            }

        }

        /// <summary>
        /// Adds or replaces an image under the name typed in SealNameTextBox. An empty name shows
        /// MsgDialog with TipsIndex 40, the Tip_InputName text, and stops before any file dialog
        /// opens.
        /// </summary>
        private void Bt_AddSeal_Click( object sender, RoutedEventArgs e ){
            try {
                MainWindow win = (MainWindow)Owner;
                if (SealNameTextBox.Text == "")
                {
                    MsgDialog dialog = new MsgDialog();
                    dialog.TipsIndex = 40;
                    dialog.Owner = win;
                    dialog.Topmost = true;
                    dialog.ShowDialog();
                    return;
                }

                OpenFileDialog dialog1 = new OpenFileDialog();
                dialog1.InitialDirectory = CfgHandle.FolderPath;
                dialog1.Filter = "All File|*.png|PNG图片|*.png";
                dialog1.Multiselect = false;
                if (dialog1.ShowDialog() == true) {
                    string headname = SealNameTextBox.Text;
                    string destSealNamepath = win.ContractMod.SignSealFolderPath + "\\" + headname + ".png";
                    // Full paths are compared case-insensitively because the destination is
                    // deleted before copying. Picking the file already stored under that name
                    // would otherwise delete the source and leave nothing to copy.
                    if (!string.Equals(Path.GetFullPath(dialog1.FileName), Path.GetFullPath(destSealNamepath), StringComparison.OrdinalIgnoreCase)){
                        if (File.Exists(destSealNamepath) == true){
                            File.Delete(destSealNamepath);
                        }
                        File.Copy(dialog1.FileName, destSealNamepath);
                    }

                    // A name already in the list box only has its image replaced; the list, the
                    // file and the combo box change only for a new name.
                    bool contentFlag = false;
                    for (int i = 0; i < signsealList.Items.Count; i++)
                    {
                        if (headname == signsealList.Items[i].ToString())
                        {
                            contentFlag = true;
                            break;
                        }
                    }
                    if (!contentFlag)
                    {
                        signsealList.Items.Add(headname);
                        if (isSealType)
                        {
                            SealNameList.Add(headname);
                            writeSealTxtFile(win);
                            win.ContractMod.SealCbBox.Items.Add(headname);
                        }
                        else
                        {
                            SignNameList.Add(headname);
                            writeSignTxtFile(win);
                            win.ContractMod.SignCbBox.Items.Add(headname);
                        }
                    }

                    SealImage.Source = null;
                    SealImage.Source = CfgHandle.CreateImageSourceThumbnia(destSealNamepath, 100, 100, 0);
                    // Selects the last combo box item, which is the new name when one was just
                    // appended.
                    if (isSealType)
                    {
                        if (win.ContractMod.SealCbBox.Items.Count > 0)
                        {
                            win.ContractMod.SealCbBox.SelectedIndex = win.ContractMod.SealCbBox.Items.Count - 1;
                        }
                    }
                    else
                    {
                        if (win.ContractMod.SignCbBox.Items.Count > 0)
                        {
                            win.ContractMod.SignCbBox.SelectedIndex = win.ContractMod.SignCbBox.Items.Count - 1;
                        }
                    }
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Saves the current mode's list to its file and closes; if writing throws, the exception
        /// is caught and the dialog stays open.
        /// </summary>
        private void Bt_ok_Click( object sender, RoutedEventArgs e ){
            try{
                MainWindow win = (MainWindow)Owner;      
                if (isSealType) {
                    writeSealTxtFile(win);
                } else {
                    writeSignTxtFile(win);
                }
                this.Close();  //关闭
            }catch (Exception) {
            }
        }
        /// <summary>
        /// Writes SealNameList to SealTxtPath, one name per line. The old file is deleted first
        /// because OpenOrCreate does not truncate, so a shorter list would otherwise leave old text
        /// at the end.
        /// </summary>
        private void writeSealTxtFile(MainWindow WIN) {
            if (File.Exists(WIN.ContractMod.SealTxtPath) == true)
            {
                File.Delete(WIN.ContractMod.SealTxtPath);
            }
            using (FileStream sw = new FileStream(WIN.ContractMod.SealTxtPath, FileMode.OpenOrCreate, FileAccess.Write))
            {
                using (StreamWriter sww = new StreamWriter(sw))
                {
                    for (int i = 0; i < SealNameList.Count; i++)
                    {
                        sww.BaseStream.Seek(0, SeekOrigin.End);
                        sww.WriteLine(SealNameList[i]);
                    }
                    sww.Flush();
                    sww.Close();
                    sw.Close();
                }
            }
        }
        /// <summary>
        /// Same as writeSealTxtFile, for SignNameList and SignTxtPath.
        /// </summary>
        private void writeSignTxtFile(MainWindow WIN) {
            if (File.Exists(WIN.ContractMod.SignTxtPath) == true)
            {
                File.Delete(WIN.ContractMod.SignTxtPath);
            }
            using (FileStream sw = new FileStream(WIN.ContractMod.SignTxtPath, FileMode.OpenOrCreate, FileAccess.Write))
            {
                using (StreamWriter sww = new StreamWriter(sw))
                {
                    for (int i = 0; i < SignNameList.Count; i++)
                    {
                        sww.BaseStream.Seek(0, SeekOrigin.End);
                        sww.WriteLine(SignNameList[i]);
                    }
                    sww.Flush();
                    sww.Close();
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Delete button path; Menu_Delete_Click reads only the list box selection, so the null
        /// arguments do not alter what it does.
        /// </summary>
        private void Bt_del_Click( object sender, RoutedEventArgs e ){
            Menu_Delete_Click(null, null);
        }

    }
}
