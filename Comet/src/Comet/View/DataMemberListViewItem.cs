/*
 * Shows one data member as a row in a Windows Forms ListView and serves as the IDataMemberView for
 * a DataMemberPresenter. The constructor links the row to the presenter, adds a gray second column
 * for the type name and sets the first icon. Each property setter pushes its value into the row.
 * The name becomes the item text, the type name fills the second column, and a change of kind or
 * access level picks a new icon from a static table. Setting IsSelected copies the value onto the
 * row's check box and raises SelectionGained or Deselected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Comet.Infrastructure;
using Comet.Presentation;

namespace Comet.View
{
    public class DataMemberListViewItem : ListViewItem, IDataMemberView
    {
        #region Non-public Fields

        private ListViewSubItem typeItem = new ListViewSubItem();
        private Infrastructure.DataMemberType dataMemberType;
        private Infrastructure.DataMemberVisibility dataMemberVisibility;
        private string name;
        private Presentation.DataMemberPresenter presenter;
        private static string textTemplate = "{0}: {1}";
        private string typeName;
        private bool isSelected;

        #endregion

        #region Non-public Static Fields

        /// <summary>
        /// Maps kind and access level to an index in the owning ListView's image list. Every
        /// combination of the two enums has an entry, so UpdateIcon's double lookup finds a value
        /// for any defined enum value.
        /// </summary>
        private static Dictionary<DataMemberType, Dictionary<DataMemberVisibility, int>> icons =
            new Dictionary<DataMemberType, Dictionary<DataMemberVisibility, int>>()
        {
            {
                DataMemberType.Property, new Dictionary<DataMemberVisibility, int>()
                {
                    { DataMemberVisibility.PublicAccess, 6 },
                    { DataMemberVisibility.InternalAccess, 10 },
                    { DataMemberVisibility.ProtectedAccess, 9 },
                    { DataMemberVisibility.PrivateAccess, 8 }
                }
            },
            {
                DataMemberType.Field, new Dictionary<DataMemberVisibility, int>()
                {
                    { DataMemberVisibility.PublicAccess, 0 },
                    { DataMemberVisibility.InternalAccess, 4 },
                    { DataMemberVisibility.ProtectedAccess, 3 },
                    { DataMemberVisibility.PrivateAccess, 2 }
                }
            },
        };

        #endregion

        #region Non-public Events

        /// <summary>
        /// These start as empty delegates, so RaiseDeselected and RaiseSelectionGained can invoke
        /// them without a null check even when nobody has subscribed.
        /// </summary>
        private EventHandler deselected = delegate { };
        private EventHandler selectionGained = delegate { };

        #endregion

        #region Constructors

        public DataMemberListViewItem(DataMemberPresenter presenter)
        {
            if (presenter == null)
            {
                throw new ArgumentNullException("presenter");
            }

            this.presenter = presenter;
            // The presenter gets this row as its view before any property is set, so it can push
            // member data into the row through IDataMemberView.
            this.presenter.View = this;

            typeItem.ForeColor = SystemColors.GrayText;

            // Without this, the row's own style would override the sub-item's ForeColor, and the
            // type column would not be drawn in gray.
            UseItemStyleForSubItems = false;

            SubItems.Add(typeItem);

            // The fields still hold their defaults here, Property and PublicAccess (both zero), so
            // the table gives image index 6 until the presenter sets other values.
            UpdateIcon();
        }

        #endregion
        #region Events

        public event EventHandler Deselected
        {
            add { this.deselected += value; }
            remove { this.deselected -= value; }
        }

        public event EventHandler SelectionGained
        {
            add { this.selectionGained += value; }
            remove { this.selectionGained -= value; }
        }

        #endregion Events
        #region Non-public Methods

        private void RaiseDeselected(EventArgs e)
        {
            this.deselected(this, e);
        }

        private void RaiseSelectionGained(EventArgs e)
        {
            this.selectionGained(this, e);
        }

        private void UpdateIcon()
        {
            ImageIndex = icons[dataMemberType][dataMemberVisibility];
        }

        #endregion

        #region Properties

        public DataMemberType DataMemberType
        {
            get { return dataMemberType; }
            set
            {
                // Returning early skips a redundant icon lookup when the kind has not changed.
                if (dataMemberType == value)
                {
                    return;
                }

                dataMemberType = value;
                UpdateIcon();
            }
        }

        public DataMemberVisibility DataMemberVisibility
        {
            get
            {
                return dataMemberVisibility;
            }
            set
            {
                if (dataMemberVisibility == value)
                {
                    return;
                }

                dataMemberVisibility = value;
                UpdateIcon();
            }
        }

        public string DataMemberName
        {
            get { return this.name; }
            set
            {
                this.name = value;
                // The name is also written to the item text, which is the first visible column of
                // the row.
                base.Text = value;
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // Returning here stops repeated assignments of the same value from raising the
                // selection events again.
                if (value == isSelected)
                {
                    return;
                }

                isSelected = value;

                // Checked is written only when it differs, so the check box follows the selection
                // without a redundant write when the change came from the check box itself.
                if (value != Checked)
                {
                    Checked = value;
                }

                // The events fire only after isSelected and Checked are both updated, so handlers
                // see a consistent state.
                if (isSelected)
                {
                    RaiseSelectionGained(EventArgs.Empty);
                }
                else
                {
                    RaiseDeselected(EventArgs.Empty);
                }
            }
        }

        public string TypeName
        {
            get { return this.typeName; }
            // The type name is shown in the gray second column that the constructor added.
            set { this.typeName = value; typeItem.Text = value; }
        }

        #endregion
    }
}
