/*
 * Wraps one field or property code element for display and selection in a WPF list. It copies the
 * element's kind, access level and type text once, at construction. Setters raise PropertyChanged
 * only when the value actually changes. DataMember keeps the original element so that selected
 * rows can be handed back to code generation.
 */
namespace Comet.ViewModel {
    using System;
    using MvvmFoundation.Wpf;
    using Presentation;
    using EnvDTE;
    using Infrastructure;

    public class DataMemberViewModel : ObservableObject
    {

        private DataMemberType dataMemberType;
        private DataMemberVisibility dataMemberVisibility;
        private bool isSelected;
        private string typeName;
        private string name;

        /// <summary>
        /// Set only in a constructor and never replaced, so it always matches the name and type
        /// captured there.
        /// </summary>
        private CodeElement dataMember;

        #region Public Propeties        
        public CodeElement DataMember {
            get { return dataMember; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // Assigning an equal value returns early and raises no PropertyChanged event.
                if (isSelected == value) return;

                isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        public string TypeName
        {
            get { return typeName; }
            set
            {
                if (typeName == value) return;

                typeName = value;
                RaisePropertyChanged("TypeName");
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                if (name == value) return;

                name = value;
                RaisePropertyChanged("Name");
            }
        }

        public DataMemberType DataMemberType
        {
            get { return dataMemberType; }
            set
            {
                if (dataMemberType == value) return;

                dataMemberType = value;
                RaisePropertyChanged("DataMemberType");
            }
        }

        public DataMemberVisibility DataMemberVisibility
        {
            get { return dataMemberVisibility; }
            set
            {
                if (dataMemberVisibility == value) return;

                dataMemberVisibility = value;
                RaisePropertyChanged("DataMemberVisibility");
            }
        }

        #endregion

        /// <summary>
        /// The element is tested as a property first and then as a variable. Any other element kind
        /// throws ArgumentException. Fields are assigned directly, so construction raises no change
        /// events.
        /// </summary>
        public DataMemberViewModel(CodeElement codeElement) {
            if (codeElement == null) 
                throw new ArgumentNullException("codeElement");

            if (codeElement as CodeProperty != null) {
                dataMemberType = DataMemberType.Property;
                // ToDataMemberVisibility throws ArgumentException for an access level it does not
                // map, which aborts construction.
                dataMemberVisibility = CometUtils.ToDataMemberVisibility(((CodeProperty) codeElement).Access); 
                typeName = ((CodeProperty) codeElement).Type.AsString; 
            } else if (codeElement as CodeVariable != null) {
                dataMemberType = DataMemberType.Field;
                dataMemberVisibility = CometUtils.ToDataMemberVisibility(((CodeVariable) codeElement).Access); 
                typeName = ((CodeVariable) codeElement).Type.AsString;
            } else throw new ArgumentException("codeElement must be a CodeVariable or a CodeProperty");

            dataMember = codeElement;
            name = codeElement.Name;
        }
        

        /// <summary>
        /// Gives the same result as the CodeElement constructor for a property, without the runtime
        /// kind check.
        /// </summary>
        public DataMemberViewModel (CodeProperty codeProperty)
        {
            if (codeProperty == null)
                throw new ArgumentNullException("codeProperty");

            dataMember = codeProperty as CodeElement;
            dataMemberType = DataMemberType.Property;
            dataMemberVisibility = CometUtils.ToDataMemberVisibility(codeProperty.Access);
            
            this.name = codeProperty.Name;
            this.typeName = codeProperty.Type.AsString;
        }

        /// <summary>
        /// Gives the same result as the CodeElement constructor for a field, without the runtime
        /// kind check.
        /// </summary>
        public DataMemberViewModel(CodeVariable codeVariable) {
            
            if (codeVariable == null)
                throw new ArgumentNullException("codeVariable");
            
            dataMember = codeVariable as CodeElement; 
            dataMemberType = DataMemberType.Field;
            dataMemberVisibility = CometUtils.ToDataMemberVisibility(codeVariable.Access); 

            name = codeVariable.Name;
            typeName = codeVariable.Type.AsString;
        }
    }
}
