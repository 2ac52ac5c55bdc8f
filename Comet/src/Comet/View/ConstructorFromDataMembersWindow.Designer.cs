namespace Comet.View
{
	partial class ConstructorFromDataMembersWindow
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.ListViewGroup fieldsListViewGroup = new System.Windows.Forms.ListViewGroup("Fields", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup propertiesListViewGroup = new System.Windows.Forms.ListViewGroup("Properties", System.Windows.Forms.HorizontalAlignment.Left);
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConstructorFromDataMembersWindow));
			this.dataMembersListView = new System.Windows.Forms.ListView();
			this.dataMemberKindColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.iconsImageList = new System.Windows.Forms.ImageList(this.components);
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.typeNameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// dataMembersListView
			// 
			this.dataMembersListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.dataMembersListView.CheckBoxes = true;
			this.dataMembersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.dataMemberKindColumnHeader,
				this.typeNameColumnHeader});
			fieldsListViewGroup.Header = "Fields";
			fieldsListViewGroup.Name = "fieldsListViewGroup";
			propertiesListViewGroup.Header = "Properties";
			propertiesListViewGroup.Name = "propertiesViewGroup";
			this.dataMembersListView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
				fieldsListViewGroup,
				propertiesListViewGroup});
			this.dataMembersListView.Location = new System.Drawing.Point(12, 12);
			this.dataMembersListView.Name = "dataMembersListView";
			this.dataMembersListView.Size = new System.Drawing.Size(361, 454);
			this.dataMembersListView.SmallImageList = this.iconsImageList;
			this.dataMembersListView.TabIndex = 0;
			this.dataMembersListView.UseCompatibleStateImageBehavior = false;
			this.dataMembersListView.View = System.Windows.Forms.View.Details;
			this.dataMembersListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.dataMembersListView_ItemChecked);
			// 
			// dataMemberKindColumnHeader
			// 
			this.dataMemberKindColumnHeader.Text = "Data Member";
			this.dataMemberKindColumnHeader.Width = 25;
			// 
			// iconsImageList
			// 
			this.iconsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iconsImageList.ImageStream")));
			this.iconsImageList.TransparentColor = System.Drawing.Color.Magenta;
			this.iconsImageList.Images.SetKeyName(0, "VSObject_Field.bmp");
			this.iconsImageList.Images.SetKeyName(1, "VSObject_Field_Friend.bmp");
			this.iconsImageList.Images.SetKeyName(2, "VSObject_Field_Private.bmp");
			this.iconsImageList.Images.SetKeyName(3, "VSObject_Field_Protected.bmp");
			this.iconsImageList.Images.SetKeyName(4, "VSObject_Field_Sealed.bmp");
			this.iconsImageList.Images.SetKeyName(5, "VSObject_Field_Shortcut.bmp");
			this.iconsImageList.Images.SetKeyName(6, "VSObject_Properties.bmp");
			this.iconsImageList.Images.SetKeyName(7, "VSObject_Properties_Friend.bmp");
			this.iconsImageList.Images.SetKeyName(8, "VSObject_Properties_Private.bmp");
			this.iconsImageList.Images.SetKeyName(9, "VSObject_Properties_Protected.bmp");
			this.iconsImageList.Images.SetKeyName(10, "VSObject_Properties_Sealed.bmp");
			this.iconsImageList.Images.SetKeyName(11, "VSObject_Properties_Shortcut.bmp");
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(219, 473);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "Ok";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(301, 473);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// typeNameColumnHeader
			// 
			this.typeNameColumnHeader.Text = "Type";
			// 
			// ConstructorFromDataMembersWindow
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(385, 508);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.dataMembersListView);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ConstructorFromDataMembersWindow";
			this.Text = "Generate constructor from data member";
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.ListView dataMembersListView;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.ColumnHeader dataMemberKindColumnHeader;
		private System.Windows.Forms.ImageList iconsImageList;
		private System.Windows.Forms.ColumnHeader typeNameColumnHeader;
	}
}
