/*
 * A Windows Forms dialog that shows data member presenters as checkable list items, grouped into
 * fields and properties. Checking an item copies its state to the item's IsSelected. Pressing Ok
 * sets the dialog result and raises ChangesAccepted before closing.
 */
using Comet.Infrastructure;
using Comet.Presentation;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Comet.View
{
	public partial class ConstructorFromDataMembersWindow : Form, IConstructorFromDataMembersView
	{
		/// <summary>
		/// Starts with an empty handler so raising it needs no null check.
		/// </summary>
		public event EventHandler ChangesAccepted = (e, args) => { };

		private ConstructorFromDataMembersPresenter presenter;

		public ConstructorFromDataMembersWindow()
		{
			InitializeComponent();
		}

		public ConstructorFromDataMembersWindow(ConstructorFromDataMembersPresenter presenter): this()
		{
			if (presenter == null)
			{
				throw new System.ArgumentNullException("presenter");
			}

			this.presenter = presenter;
			// Runs after InitializeComponent through this(), so the list view exists when the
			// presenter pushes its entries through AddDataMember.
			this.presenter.View = this;
		}

		public void AddDataMember(DataMemberPresenter dataMemberPresenter)
		{
			DataMemberListViewItem item = new DataMemberListViewItem(dataMemberPresenter);
			if (dataMemberPresenter.DataMemberType == DataMemberType.Field)
			{
				// Groups[0] is Fields and Groups[1] is Properties, in the order the designer adds
				// them; any kind other than Field goes to Properties.
				item.Group = dataMembersListView.Groups[0];
			} else
			{
				item.Group = dataMembersListView.Groups[1];
			}

			dataMembersListView.Items.Add(item);
			
			dataMemberKindColumnHeader.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
			typeNameColumnHeader.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);



		}

		public void RemoveDataMember(DataMemberPresenter dataMemberPresenter)
		{
			DataMemberListViewItem item = dataMemberPresenter.View as DataMemberListViewItem;
			dataMembersListView.Items.Remove(item);
		}

		private void RaiseChangesAccepted(EventArgs e)
		{
			this.ChangesAccepted(this, e);
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			RaiseChangesAccepted(EventArgs.Empty);
			Close();
		}

		private void dataMembersListView_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			DataMemberListViewItem dataMemberListViewItem = e.Item as DataMemberListViewItem;
			dataMemberListViewItem.IsSelected = dataMemberListViewItem.Checked;
		}


	}
}
