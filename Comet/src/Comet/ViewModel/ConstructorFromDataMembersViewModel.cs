/*
 * Builds an observable list of data member view models for an EnvDTE code class. The constructor
 * rejects a null class, asks CometUtils to extract its data members, and wraps each field and then
 * each property in a DataMemberViewModel. The collection is exposed by reference, so callers can
 * watch and change its contents but cannot replace it.
 */
using System;
using System.Collections.ObjectModel;

using EnvDTE;

using Comet.Infrastructure;

namespace Comet.ViewModel
{
    public class ConstructorFromDataMembersViewModel
    {
        #region Non-public Fields

        private ObservableCollection<DataMemberViewModel> dataMembers = new ObservableCollection<DataMemberViewModel>();

        #endregion

        #region Constructors

        public ConstructorFromDataMembersViewModel(CodeClass codeClass)
        {
            if (codeClass == null)
            {
                throw new ArgumentNullException("codeClass");
            }

            InitialiazeDataMembers(codeClass);
        }

        #endregion

        #region Non-public Methods

        private void InitialiazeDataMembers(CodeClass codeClass)
        {
            ExtractedDataMembers extractedDataMembers = CometUtils.ExtractDataMembers(codeClass);

            // Fields are added before properties, so the collection lists all fields first and
            // then all properties.
            foreach (CodeVariable field in extractedDataMembers.Fields)
            {
                DataMembers.Add(new DataMemberViewModel(field));
            }

            foreach (CodeProperty property in extractedDataMembers.Properties)
            {
                DataMembers.Add(new DataMemberViewModel(property));
            }
        }

        #endregion

        #region Properties

        public ObservableCollection<DataMemberViewModel> DataMembers
        {
            get { return dataMembers; }
        }

        #endregion
    }
}
