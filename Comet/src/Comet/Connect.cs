using System;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Extensibility;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using Comet.View;
using Comet.Presentation;
using Comet.Infrastructure;
using Comet.ViewModel;

namespace Comet {
    /// <summary>The object for implementing an Add-in.</summary>
    /// <seealso class='IDTExtensibility2' />
    public class Connect : IDTExtensibility2, IDTCommandTarget {
        private AddIn _addInInstance;
        private DTE2 _applicationObject;

        private CommandBarEvents constructorFromSuperclassEvents;
        private CommandBarEvents constructorFromFieldEvents;
        
        private CommandBarControl superclassConstructorsButton;
        private CommandBarControl constructorFromFieldsButton;
        private CommandBarControl generatePropertiesButton;
        private CommandBarControl generateToString;    
        private CommandBarControl generateEqualsOperator;
        private CommandBarControl myTestControl;

        private CommandBarPopup popupMenu;

        #region My Methods

        /// <summary>
        /// Runs only when connectMode is ext_cm_UISetup, so these commands are registered once,
        /// when the add-in UI is first set up.
        /// </summary>
        private void CreateCommands() {

            // Shows a message box listing every C# text editor property before any command is
            // registered, so setup waits until the box is closed. A property that throws on read
            // ends the listing but not the setup.
            try {
                TestSettings();
            } catch (Exception) { }

            // Create the Commands
            Commands commands = _applicationObject.Commands;

            // An empty context GUID array sets no extra UI context for the command's availability.
            object[] superclassContextGuids = new object[] { };
            // The full command name becomes ProgID + ".GenerateConstructorsFromSuperclass";
            // QueryStatus, Exec and InitializeAddIn all look it up by that string.
            commands.AddNamedCommand (
                _addInInstance, "GenerateConstructorsFromSuperclass", "Generate Constructors From Superclass", 
                "Generate Constructors From Superclass", false, 59, 
                ref superclassContextGuids, (int) vsCommandStatus.vsCommandStatusSupported + (int) vsCommandStatus.vsCommandStatusEnabled);
            
            object[] dataMembersContextGuids = new object[] { };
            // Renaming this command means updating the same string in QueryStatus, Exec and
            // InitializeAddIn.
            commands.AddNamedCommand(
                _addInInstance, "GenerateConstructorFromPropertiesFields", "Generate Constructor From Properties/Fields",
                "Generate Constructor From Properties/Fields", false, 59,
                ref dataMembersContextGuids, (int)vsCommandStatus.vsCommandStatusSupported + (int)vsCommandStatus.vsCommandStatusEnabled);
        }

        private void TestSettings() {
            string messageToShow = "";

            // Enumerates the options Visual Studio keeps under TextEditor/CSharp.
            Properties codeProperties = _applicationObject.get_Properties("TextEditor", "CSharp");

            //Get all the properties
            Property propertyToShow = null;

            foreach (Property property in codeProperties) {
                propertyToShow = property;

                // Each property is read through its Value getter, so one property that throws on
                // read stops the whole listing.
                messageToShow += "PROP NAME: " + propertyToShow.Name + "   VALUE: " + propertyToShow.Value + "\n";
            }

            MessageBox.Show(messageToShow);
        }

        #region Click Menu

        /// <summary>
        /// Called both from OnConnection after startup and from OnStartupComplete, so it can run
        /// twice and add two "Comet" popups to the Code Window menu.
        /// </summary>
        private void InitializeAddIn() {
            
            Commands2 commands = (Commands2)_applicationObject.Commands;
            
            string toolsMenuName = "Tools";
            // The Tools menu is looked up but never used afterwards; a missing "Tools" entry would
            // still throw here.
            CommandBar menuBarCommandBar = ((CommandBars)_applicationObject.CommandBars)["MenuBar"];
            CommandBarControl toolsControl = menuBarCommandBar.Controls[toolsMenuName];
            CommandBarPopup toolsPopup = (CommandBarPopup)toolsControl;
            
            var codeWindowCommandBars = (CommandBars)_applicationObject.CommandBars;
            // "Code Window" is the command bar for the editor's right-click menu.
            var codeWindowCommandBar = codeWindowCommandBars["Code Window"];

            // Position 1 puts the popup at the top of the context menu, and true makes it
            // temporary, so Visual Studio does not keep it between sessions.
            popupMenu = (CommandBarPopup)codeWindowCommandBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, 1, true);
            popupMenu.Caption = "Comet";

            // Both buttons go in at index 1, so the one added last appears first; the field names
            // are swapped relative to the commands they hold.
            constructorFromFieldsButton = (CommandBarControl)commands.Item(_addInInstance.ProgID + ".GenerateConstructorsFromSuperclass", -1)
                .AddControl(popupMenu.CommandBar, 1);

            superclassConstructorsButton = (CommandBarControl)commands.Item(_addInInstance.ProgID + ".GenerateConstructorFromPropertiesFields", -1)
                .AddControl(popupMenu.CommandBar, 1);
        }

        #endregion

        /// <summary>
        /// Generates a constructor only when the dialog returns OK and at least one member is
        /// selected; an empty selection leaves the class unchanged.
        /// </summary>
        private void GenerateConstructorFromFieldsProperties () {
            CodeClass codeClass = GetSelectedClass();
            
            // This view model is built but not passed on; the dialog works only through the
            // presenter.
            var classViewModel = new ConstructorFromDataMembersViewModel(codeClass);
            var constructorFromDataMembersPresenter = new ConstructorFromDataMembersPresenter(codeClass);
                                    
            var constructorFromDataMembersWindow = new ConstructorFromDataMembersWindow(constructorFromDataMembersPresenter);
            DialogResult dialogResult = constructorFromDataMembersWindow.ShowDialog();
            
            if (dialogResult == DialogResult.OK) {
                // The Select projects each chosen entry back to its CodeElement, keeping the
                // dialog's order, which sets the parameter order.
                if (constructorFromDataMembersPresenter.SelectedDataMembers.Count() > 0) {
                    CometUtils.GenerateConstructorFromDataMembers(codeClass, 
                        constructorFromDataMembersPresenter.SelectedDataMembers.Select(x => x.DataMember));
                }
            }
            
        }

        private void GenerateConstructorsFromSuperclass () {
            CodeClass codeClass = GetSelectedClass();

            CometUtils.GenerateConstructorsFromSuperclass (codeClass);
        }        

        #region codeClass retrival methods
        /// <summary>
        /// Returns null if there is no active document or selection, the file has no code model, or
        /// the cursor is not inside a class, because every exception is swallowed.
        /// </summary>
        private CodeClass GetSelectedClass() {
            CodeClass selectedCodeClass = null;

             try{
                TextSelection textSelection = _applicationObject.ActiveDocument.Selection as TextSelection;

                // Retrieve the CodeClass or this cursor position  
                selectedCodeClass = _applicationObject.ActiveDocument.ProjectItem.FileCodeModel.CodeElementFromPoint(
                    textSelection.AnchorPoint, vsCMElement.vsCMElementClass) as CodeClass;
            } catch(Exception ) { }

            return selectedCodeClass;
        }

        /// <summary>
        /// Calls GetSelectedClass, so the class lookup runs once here and again when the command
        /// runs.
        /// </summary>
        private bool IsClassContext () {
            return GetSelectedClass() != null;
        }
        #endregion
        #region Validating Methods
        /// <summary>
        /// Returns false when no document is active or it has no ProjectItem or FileCodeModel.
        /// </summary>
        private bool IsProjectValid () {
            bool valid = false;

            if (_applicationObject.ActiveDocument != null
                && _applicationObject.ActiveDocument.ProjectItem != null
                && _applicationObject.ActiveDocument.ProjectItem.FileCodeModel != null) {
                string language = _applicationObject.ActiveDocument.ProjectItem.FileCodeModel.Language;
                // Compares against the code model language GUID for C#, so only C# files pass.
                valid = (language == "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}");
            }

            return valid;
        }
        #endregion

        private void ShowContextNotValidMessageBox() {
            MessageBox.Show(
                "This Project Type is not supported!",
                "Not supported Project Type", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void ShowInvalidProjectMessageBox() {
            MessageBox.Show(
                "This Project Type is not supported!",
                "Not supported Project Type", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        ///// <summary>
        ///// Implements the constructor for the Add-in object
        ///// </summary>
        public Connect() {
        }

        /// <summary>Implements the OnConnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being loaded.</summary>
        /// <param term='application'>Root object of the host application.</param>
        /// <param term='connectMode'>Describes how the Add-in is being loaded.</param>
        /// <param term='addInInst'>Object representing this Add-in.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom) {
            // Both fields must be set before the connect-mode branches, because CreateCommands and
            // InitializeAddIn read them.
            _applicationObject = (DTE2)application;
            _addInInstance = (AddIn)addInInst;
            
            // UISetup registers commands; AfterStartup handles loading through the Add-in Manager
            // once the IDE is already running, when OnStartupComplete is not raised.
            if (connectMode == ext_ConnectMode.ext_cm_UISetup) {
                CreateCommands();
            } else if (connectMode == ext_ConnectMode.ext_cm_AfterStartup) {
                InitializeAddIn();
            }
        }

        /// <summary>Implements the OnDisconnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being unloaded.</summary>
        /// <param term='disconnectMode'>Describes how the Add-in is being unloaded.</param>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom) {
            // The popup was added as temporary, but it is deleted here so an unload during the
            // session removes it right away.
            try {
                if (popupMenu != null) {
                    popupMenu.Delete(true);
                    popupMenu = null;    
                }
            }catch (Exception ex) {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///      Implements the OnAddInsUpdate method of the IDTExtensibility2 interface. 
        ///      Receives notification when the collection of Add-ins has changed.
        /// </summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />		
        public void OnAddInsUpdate(ref Array custom) {}

        /// <summary>Implements the OnStartupComplete method of the IDTExtensibility2 interface. Receives notification that the host application has completed loading.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnStartupComplete(ref Array custom) {
            // Raised only when the add-in loads at IDE startup; loading later goes through the
            // AfterStartup branch of OnConnection.
            InitializeAddIn();
        }

        /// <summary>Implements the OnBeginShutdown method of the IDTExtensibility2 interface. Receives notification that the host application is being unloaded.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnBeginShutdown(ref Array custom) {}
        
        /// <summary>Implements the QueryStatus method of the IDTCommandTarget interface. This is called when the command's availability is updated</summary>
        /// <param term='commandName'>The name of the command to determine state for.</param>
        /// <param term='neededText'>Text that is needed for the command.</param>
        /// <param term='status'>The state of the command in the user interface.</param>
        /// <param term='commandText'>Text requested by the neededText parameter.</param>
        /// <seealso class='QueryStatus' />
        public void QueryStatus(string commandName, vsCommandStatusTextWanted neededText, ref vsCommandStatus status, ref object commandText) {
            // Leaves status unchanged for any other text request or command name.
            if (neededText == vsCommandStatusTextWanted.vsCommandStatusTextWantedNone) {
                // "Comet.Connect" is the ProgID prefix; it must match the add-in registration or
                // no command matches.
                if (commandName == "Comet.Connect.Comet") {
                    status = vsCommandStatus.vsCommandStatusEnabled | vsCommandStatus.vsCommandStatusSupported;
                } else if (commandName == "Comet.Connect.GenerateConstructorFromPropertiesFields" || 
                  commandName == "Comet.Connect.GenerateConstructorsFromSuperclass") {
                        status = vsCommandStatus.vsCommandStatusEnabled | vsCommandStatus.vsCommandStatusSupported;
                }
            }
        }

        /// <summary>Implements the Exec method of the IDTCommandTarget interface. This is called when the command is invoked.</summary>
        /// <param term='commandName'>The name of the command to execute.</param>
        /// <param term='executeOption'>Describes how the command should be run.</param>
        /// <param term='varIn'>Parameters passed from the caller to the command handler.</param>
        /// <param term='varOut'>Parameters passed from the command handler to the caller.</param>
        /// <param term='handled'>Informs the caller if the command was handled or not.</param>
        /// <seealso class='Exec' />
        public void Exec(string commandName, vsCommandExecOption executeOption, ref object varIn, ref object varOut, ref bool handled) {
            // Starts as not handled, so commands this add-in does not know fall through to Visual
            // Studio.
            handled = false;
            if (executeOption == vsCommandExecOption.vsCommandExecOptionDoDefault) {
                if (commandName == "Comet.Connect.Comet") {
                    handled = true;
                    return;
                } else if (commandName == "Comet.Connect.GenerateConstructorFromPropertiesFields") {
                    // Silently does nothing outside a C# file or outside a class; the message-box
                    // helpers are never called from here.
                    if (IsProjectValid()) 
                        if (IsClassContext()) GenerateConstructorFromFieldsProperties();

                    // Reported as handled even when nothing was generated, so no other handler
                    // gets the command.
                    handled = true;
                    return;
                } else if (commandName == "Comet.Connect.GenerateConstructorsFromSuperclass") {
                    if (IsProjectValid()) 
                        if (IsClassContext()) GenerateConstructorsFromSuperclass();

                    handled = true;
                    return;
                }
            }
        }
    }
}
