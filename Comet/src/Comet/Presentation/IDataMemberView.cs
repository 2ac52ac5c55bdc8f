/*
 * Contract for displaying one data member: its kind, name, type name, access level and selection
 * state, with events for gaining or losing selection.
 */
using System;
using Comet.Infrastructure;

namespace Comet.Presentation
{
    public interface IDataMemberView
    {
        #region Events

        event EventHandler Deselected;
        event EventHandler SelectionGained;

        #endregion

        #region Properties

        DataMemberType DataMemberType { get; set; }

        bool IsSelected { get; set; }

        string DataMemberName { get; set; }

        string TypeName { get; set; }

        DataMemberVisibility DataMemberVisibility { get; set; }

        #endregion
    }
}
