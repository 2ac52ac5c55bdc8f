/*
 * Contract for a view that lists data members, reports accepted changes, and has per-member
 * presenters added or removed.
 */
using System;

namespace Comet.Presentation
{
    public interface IConstructorFromDataMembersView
    {
        event EventHandler ChangesAccepted;
        
        void AddDataMember(DataMemberPresenter dataMemberPresenter);
        void RemoveDataMember(DataMemberPresenter dataMemberPresenter);
    }
}
