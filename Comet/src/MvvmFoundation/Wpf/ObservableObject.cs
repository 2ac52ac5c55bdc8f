using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Threading;
using EnvDTE;

namespace MvvmFoundation.Wpf {
    ///<summary>Implements the <see cref="INotifyPropertyChanged"/> interface and 
    /// exposes a <see cref="RaisePropertyChanged"/> method for derived classes to raise the <see cref="PropertyChanged"/> event.</summary>
    public abstract class ObservableObject : INotifyPropertyChanged {
        /// <summary>
        /// The private setter means only this class can change it, so it stays false unless a
        /// derived class overrides the getter.
        /// </summary>
        protected virtual bool ThrowOnInvalidPropertyName { get; private set; }

        /// <summary>Raised when a property on this object has a new value.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Initializes a new instance of this class.</summary>
        protected ObservableObject() {}

        /// <summary>Raises the <see cref="PropertyChanged"/> event.</summary>
        /// <param name="propertyName">The name of the property that changed. 
        /// This must refer to a property exposed by this object.</param>
        protected void RaisePropertyChanged(string propertyName) {
            // Copying to a local first avoids a race where the last handler unsubscribes between
            // the null check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            
            if (handler != null) {
                var  args = new PropertyChangedEventArgs(propertyName);

                handler(this, args);
            }
        }

        /// <summary>Asserts that a property with the specified name exists on this object.</summary>
        /// <param name="propertyName">The name of the property to check.</param>
        /// <exception cref="ArgumentException">Raised if the property does not exist 
        /// and <see cref="ThrowOnInvalidPropertyName"/> is true.</exception>
        [DebuggerStepThrough, Conditional("DEBUG")]
        public void VerifyPropertyName(string propertyName) {
            // A null or empty name is allowed, following the PropertyChanged convention for "all
            // properties changed".
            if (string.IsNullOrEmpty(propertyName)) {
                return;
            }

            // TypeDescriptor sees only public properties, so a name that matches only a non-public
            // member fails the check.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null) {
                string message = "Invalid property name: " + propertyName;
                // With throwing off, an invalid name is ignored and the message is never used.
                if (ThrowOnInvalidPropertyName)
                    throw new ArgumentException(message);
            }
        }
    }
}
