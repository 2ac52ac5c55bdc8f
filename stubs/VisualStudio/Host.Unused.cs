// Stand-in for Visual Studio (see Host.cs): the interface members the Comet add-in never calls.
// They throw, so a call the stand-in does not model shows at once.
using System;
using System.Collections;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using static VisualStudioStub.Unused;

namespace VisualStudioStub
{
    partial class Dte {
        public string Name { get => throw NI; }
        public string FileName { get => throw NI; }
        public string Version { get => throw NI; }
        public Windows Windows { get => throw NI; }
        public Events Events { get => throw NI; }
        public AddIns AddIns { get => throw NI; }
        public Window MainWindow { get => throw NI; }
        public Window ActiveWindow { get => throw NI; }
        public vsDisplay DisplayMode { get => throw NI; set => throw NI; }
        public Solution Solution { get => throw NI; }
        public SelectedItems SelectedItems { get => throw NI; }
        public string CommandLineArguments { get => throw NI; }
        public bool get_IsOpenFile(string ViewKind, string FileName) => throw NI;
        public DTE DTE { get => throw NI; }
        public int LocaleID { get => throw NI; }
        public WindowConfigurations WindowConfigurations { get => throw NI; }
        public Documents Documents { get => throw NI; }
        public Globals Globals { get => throw NI; }
        public StatusBar StatusBar { get => throw NI; }
        public string FullName { get => throw NI; }
        public bool UserControl { get => throw NI; set => throw NI; }
        public ObjectExtenders ObjectExtenders { get => throw NI; }
        public Find Find { get => throw NI; }
        public vsIDEMode Mode { get => throw NI; }
        public ItemOperations ItemOperations { get => throw NI; }
        public UndoContext UndoContext { get => throw NI; }
        public Macros Macros { get => throw NI; }
        public object ActiveSolutionProjects { get => throw NI; }
        public DTE MacrosIDE { get => throw NI; }
        public string RegistryRoot { get => throw NI; }
        public DTE Application { get => throw NI; }
        public ContextAttributes ContextAttributes { get => throw NI; }
        public SourceControl SourceControl { get => throw NI; }
        public bool SuppressUI { get => throw NI; set => throw NI; }
        public Debugger Debugger { get => throw NI; }
        public string Edition { get => throw NI; }
        public ToolWindows ToolWindows { get => throw NI; }
        public void Quit() => throw NI;
        public object GetObject(string Name) => throw NI;
        public Window OpenFile(string ViewKind, string FileName) => throw NI;
        public void ExecuteCommand(string CommandName, string CommandArgs) => throw NI;
        public wizardResult LaunchWizard(string VSZFile, ref object[] ContextParams) => throw NI;
        public string SatelliteDllPath(string Path, string Name) => throw NI;
        public uint GetThemeColor(vsThemeColors Element) => throw NI;
    }
    partial class AddInStub {
        public string Description { get => throw NI; set => throw NI; }
        public AddIns Collection { get => throw NI; }
        public string Guid { get => throw NI; }
        public bool Connected { get => throw NI; set => throw NI; }
        public object Object { get => throw NI; set => throw NI; }
        public DTE DTE { get => throw NI; }
        public string Name { get => throw NI; }
        public string SatelliteDllPath { get => throw NI; }
        public void Remove() => throw NI;
    }
    partial class CommandsStub {
        public DTE DTE { get => throw NI; }
        public DTE Parent { get => throw NI; }
        public int Count { get => throw NI; }
        public void Add(string Guid, int ID, ref object Control) => throw NI;
        public void Raise(string Guid, int ID, ref object CustomIn, ref object CustomOut) => throw NI;
        public void CommandInfo(object CommandBarControl, out string Guid, out int ID) { throw NI; }
        public IEnumerator GetEnumerator() => throw NI;
        public object AddCommandBar(string Name, vsCommandBarType Type, object CommandBarParent, int Position) => throw NI;
        public void RemoveCommandBar(object CommandBar) => throw NI;
        public Command AddNamedCommand2(AddIn AddInInstance, string Name, string ButtonText, string Tooltip, bool MSOButton, object Bitmap, ref object[] ContextUIGUIDs, int vsCommandStatusValue, int CommandStyleFlags, vsCommandControlType ControlType) => throw NI;
        public void UpdateCommandUI(bool PerformImmediately) => throw NI;
    }
    partial class CommandStub {
        public Commands Collection { get => throw NI; }
        public DTE DTE { get => throw NI; }
        public string Guid { get => throw NI; }
        public int ID { get => throw NI; }
        public bool IsAvailable { get => throw NI; }
        public object Bindings { get => throw NI; set => throw NI; }
        public string LocalizedName { get => throw NI; }
        public void Delete() => throw NI;
    }
    partial class CommandBarsStub {
        public event _CommandBarsEvents_OnUpdateEventHandler OnUpdate { add { } remove { } }
        public object Application { get => throw NI; }
        public int Creator { get => throw NI; }
        public IEnumerator GetEnumerator() => throw NI;
        public CommandBarControl ActionControl { get => throw NI; }
        public CommandBar ActiveMenuBar { get => throw NI; }
        public int Count { get => throw NI; }
        public bool DisplayTooltips { get => throw NI; set => throw NI; }
        public bool DisplayKeysInTooltips { get => throw NI; set => throw NI; }
        public bool LargeButtons { get => throw NI; set => throw NI; }
        public MsoMenuAnimation MenuAnimationStyle { get => throw NI; set => throw NI; }
        public object Parent { get => throw NI; }
        public bool AdaptiveMenus { get => throw NI; set => throw NI; }
        public bool DisplayFonts { get => throw NI; set => throw NI; }
        public bool DisableCustomize { get => throw NI; set => throw NI; }
        public bool DisableAskAQuestionDropdown { get => throw NI; set => throw NI; }
        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary) => throw NI;
        public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible) => throw NI;
        public void ReleaseFocus() => throw NI;
        public int get_IdsString(int ids, out string pbstrName) { throw NI; }
        public int get_TmcGetName(int tmc, out string pbstrName) { throw NI; }
        public CommandBarControls FindControls(object Type, object Id, object Tag, object Visible) => throw NI;
        public CommandBar AddEx(object TbidOrName, object Position, object MenuBar, object Temporary, object TbtrProtection) => throw NI;
    }
    partial class CommandBarStub {
        public object accParent { get => throw NI; }
        public int accChildCount { get => throw NI; }
        public object get_accChild(object varChild) => throw NI;
        public string get_accName(object varChild) => throw NI;
        public void set_accName(object varChild, string pszName) => throw NI;
        public string get_accValue(object varChild) => throw NI;
        public void set_accValue(object varChild, string pszValue) => throw NI;
        public string get_accDescription(object varChild) => throw NI;
        public object get_accRole(object varChild) => throw NI;
        public object get_accState(object varChild) => throw NI;
        public string get_accHelp(object varChild) => throw NI;
        public int get_accHelpTopic(out string pszHelpFile, object varChild) => throw NI;
        public string get_accKeyboardShortcut(object varChild) => throw NI;
        public object accFocus { get => throw NI; }
        public object accSelection { get => throw NI; }
        public string get_accDefaultAction(object varChild) => throw NI;
        public object Application { get => throw NI; }
        public int Creator { get => throw NI; }
        public bool BuiltIn { get => throw NI; }
        public string Context { get => throw NI; set => throw NI; }
        public bool Enabled { get => throw NI; set => throw NI; }
        public int Height { get => throw NI; set => throw NI; }
        public int Index { get => throw NI; }
        public int InstanceId { get => throw NI; }
        public int Left { get => throw NI; set => throw NI; }
        public string NameLocal { get => throw NI; set => throw NI; }
        public object Parent { get => throw NI; }
        public MsoBarPosition Position { get => throw NI; set => throw NI; }
        public int RowIndex { get => throw NI; set => throw NI; }
        public MsoBarProtection Protection { get => throw NI; set => throw NI; }
        public int Top { get => throw NI; set => throw NI; }
        public MsoBarType Type { get => throw NI; }
        public bool Visible { get => throw NI; set => throw NI; }
        public int Width { get => throw NI; set => throw NI; }
        public bool AdaptiveMenu { get => throw NI; set => throw NI; }
        public int Id { get => throw NI; }
        public void accSelect(int flagsSelect, object varChild) => throw NI;
        public void accLocation(out int pxLeft, out int pyTop, out int pcxWidth, out int pcyHeight, object varChild) { throw NI; }
        public object accNavigate(int navDir, object varStart) => throw NI;
        public object accHitTest(int xLeft, int yTop) => throw NI;
        public void accDoDefaultAction(object varChild) => throw NI;
        public void Delete() => throw NI;
        public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive) => throw NI;
        public void Reset() => throw NI;
        public void ShowPopup(object x, object y) => throw NI;
    }
    partial class ControlsStub {
        public object Application { get => throw NI; }
        public int Creator { get => throw NI; }
        public CommandBar Parent { get => throw NI; }
        public IEnumerator GetEnumerator() => throw NI;
    }
    partial class ControlStub {
        public object accParent { get => throw NI; }
        public int accChildCount { get => throw NI; }
        public object get_accChild(object varChild) => throw NI;
        public string get_accName(object varChild) => throw NI;
        public void set_accName(object varChild, string pszName) => throw NI;
        public string get_accValue(object varChild) => throw NI;
        public void set_accValue(object varChild, string pszValue) => throw NI;
        public string get_accDescription(object varChild) => throw NI;
        public object get_accRole(object varChild) => throw NI;
        public object get_accState(object varChild) => throw NI;
        public string get_accHelp(object varChild) => throw NI;
        public int get_accHelpTopic(out string pszHelpFile, object varChild) => throw NI;
        public string get_accKeyboardShortcut(object varChild) => throw NI;
        public object accFocus { get => throw NI; }
        public object accSelection { get => throw NI; }
        public string get_accDefaultAction(object varChild) => throw NI;
        public object Application { get => throw NI; }
        public int Creator { get => throw NI; }
        public bool BeginGroup { get => throw NI; set => throw NI; }
        public bool BuiltIn { get => throw NI; }
        public object Control { get => throw NI; }
        public string DescriptionText { get => throw NI; set => throw NI; }
        public bool Enabled { get => throw NI; set => throw NI; }
        public int Height { get => throw NI; set => throw NI; }
        public int HelpContextId { get => throw NI; set => throw NI; }
        public string HelpFile { get => throw NI; set => throw NI; }
        public int Id { get => throw NI; }
        public int Index { get => throw NI; }
        public int InstanceId { get => throw NI; }
        public int Left { get => throw NI; }
        public MsoControlOLEUsage OLEUsage { get => throw NI; set => throw NI; }
        public string OnAction { get => throw NI; set => throw NI; }
        public CommandBar Parent { get => throw NI; }
        public string Parameter { get => throw NI; set => throw NI; }
        public int Priority { get => throw NI; set => throw NI; }
        public string Tag { get => throw NI; set => throw NI; }
        public string TooltipText { get => throw NI; set => throw NI; }
        public int Top { get => throw NI; }
        public MsoControlType Type { get => throw NI; }
        public bool Visible { get => throw NI; set => throw NI; }
        public int Width { get => throw NI; set => throw NI; }
        public bool IsPriorityDropped { get => throw NI; }
        public CommandBarControls Controls { get => throw NI; }
        public MsoOLEMenuGroup OLEMenuGroup { get => throw NI; set => throw NI; }
        public void accSelect(int flagsSelect, object varChild) => throw NI;
        public void accLocation(out int pxLeft, out int pyTop, out int pcxWidth, out int pcyHeight, object varChild) { throw NI; }
        public object accNavigate(int navDir, object varStart) => throw NI;
        public object accHitTest(int xLeft, int yTop) => throw NI;
        public void accDoDefaultAction(object varChild) => throw NI;
        public CommandBarControl Copy(object Bar, object Before) => throw NI;
        public void Execute() => throw NI;
        public CommandBarControl Move(object Bar, object Before) => throw NI;
        public void Reset() => throw NI;
        public void SetFocus() => throw NI;
        public void Reserved1() => throw NI;
        public void Reserved2() => throw NI;
        public void Reserved3() => throw NI;
        public void Reserved4() => throw NI;
        public void Reserved5() => throw NI;
        public void Reserved6() => throw NI;
        public void Reserved7() => throw NI;
    }
    partial class PropertiesStub {
        public object Application { get => throw NI; }
        public object Parent { get => throw NI; }
        public int Count { get => throw NI; }
        public DTE DTE { get => throw NI; }
        public Property Item(object index) => throw NI;
    }
    partial class PropertyStub {
        public object get_IndexedValue(object Index1, object Index2, object Index3, object Index4) => throw NI;
        public void set_IndexedValue(object Index1, object Index2, object Index3, object Index4, object Val) => throw NI;
        public short NumIndices { get => throw NI; }
        public object Application { get => throw NI; }
        public Properties Parent { get => throw NI; }
        public Properties Collection { get => throw NI; }
        public object Object { get => throw NI; set => throw NI; }
        public DTE DTE { get => throw NI; }
        public void let_Value(object lppvReturn) => throw NI;
    }
    partial class DocumentStub {
        public DTE DTE { get => throw NI; }
        public string Kind { get => throw NI; }
        public Documents Collection { get => throw NI; }
        public Window ActiveWindow { get => throw NI; }
        public string FullName { get => throw NI; }
        public string Name { get => throw NI; }
        public string Path { get => throw NI; }
        public bool ReadOnly { get => throw NI; set => throw NI; }
        public bool Saved { get => throw NI; set => throw NI; }
        public Windows Windows { get => throw NI; }
        public object get_Extender(string ExtenderName) => throw NI;
        public object ExtenderNames { get => throw NI; }
        public string ExtenderCATID { get => throw NI; }
        public int IndentSize { get => throw NI; }
        public string Language { get => throw NI; set => throw NI; }
        public int TabSize { get => throw NI; }
        public string Type { get => throw NI; }
        public void Activate() => throw NI;
        public void Close(vsSaveChanges Save) => throw NI;
        public Window NewWindow() => throw NI;
        public bool Redo() => throw NI;
        public bool Undo() => throw NI;
        public vsSaveStatus Save(string FileName) => throw NI;
        public object Object(string ModelKind) => throw NI;
        public void PrintOut() => throw NI;
        public void ClearBookmarks() => throw NI;
        public bool MarkText(string Pattern, int Flags) => throw NI;
        public bool ReplaceText(string FindText, string ReplaceText, int Flags) => throw NI;
    }
    partial class SelectionStub {
        public DTE DTE { get => throw NI; }
        public TextDocument Parent { get => throw NI; }
        public VirtualPoint ActivePoint { get => throw NI; }
        public int AnchorColumn { get => throw NI; }
        public int BottomLine { get => throw NI; }
        public VirtualPoint BottomPoint { get => throw NI; }
        public int CurrentColumn { get => throw NI; }
        public int CurrentLine { get => throw NI; }
        public bool IsEmpty { get => throw NI; }
        public bool IsActiveEndGreater { get => throw NI; }
        public string Text { get => throw NI; set => throw NI; }
        public int TopLine { get => throw NI; }
        public VirtualPoint TopPoint { get => throw NI; }
        public TextPane TextPane { get => throw NI; }
        public vsSelectionMode Mode { get => throw NI; set => throw NI; }
        public TextRanges TextRanges { get => throw NI; }
        public void ChangeCase(vsCaseOptions How) => throw NI;
        public void CharLeft(bool Extend, int Count) => throw NI;
        public void CharRight(bool Extend, int Count) => throw NI;
        public void ClearBookmark() => throw NI;
        public void Collapse() => throw NI;
        public void OutlineSection() => throw NI;
        public void Copy() => throw NI;
        public void Cut() => throw NI;
        public void Paste() => throw NI;
        public void Delete(int Count) => throw NI;
        public void DeleteLeft(int Count) => throw NI;
        public void DeleteWhitespace(vsWhitespaceOptions Direction) => throw NI;
        public void EndOfLine(bool Extend) => throw NI;
        public void StartOfLine(vsStartOfLineOptions Where, bool Extend) => throw NI;
        public void EndOfDocument(bool Extend) => throw NI;
        public void StartOfDocument(bool Extend) => throw NI;
        public bool FindPattern(string Pattern, int vsFindOptionsValue, ref TextRanges Tags) => throw NI;
        public bool ReplacePattern(string Pattern, string Replace, int vsFindOptionsValue, ref TextRanges Tags) => throw NI;
        public bool FindText(string Pattern, int vsFindOptionsValue) => throw NI;
        public bool ReplaceText(string Pattern, string Replace, int vsFindOptionsValue) => throw NI;
        public void GotoLine(int Line, bool Select) => throw NI;
        public void Indent(int Count) => throw NI;
        public void Unindent(int Count) => throw NI;
        public void Insert(string Text, int vsInsertFlagsCollapseToEndValue) => throw NI;
        public void InsertFromFile(string File) => throw NI;
        public void LineDown(bool Extend, int Count) => throw NI;
        public void LineUp(bool Extend, int Count) => throw NI;
        public void MoveToPoint(TextPoint Point, bool Extend) => throw NI;
        public void MoveToLineAndOffset(int Line, int Offset, bool Extend) => throw NI;
        public void MoveToAbsoluteOffset(int Offset, bool Extend) => throw NI;
        public void NewLine(int Count) => throw NI;
        public void SetBookmark() => throw NI;
        public bool NextBookmark() => throw NI;
        public bool PreviousBookmark() => throw NI;
        public void PadToColumn(int Column) => throw NI;
        public void SmartFormat() => throw NI;
        public void SelectAll() => throw NI;
        public void SelectLine() => throw NI;
        public void SwapAnchor() => throw NI;
        public void Tabify() => throw NI;
        public void Untabify() => throw NI;
        public void WordLeft(bool Extend, int Count) => throw NI;
        public void WordRight(bool Extend, int Count) => throw NI;
        public void Backspace(int Count) => throw NI;
        public void Cancel() => throw NI;
        public void DestructiveInsert(string Text) => throw NI;
        public void MoveTo(int Line, int Column, bool Extend) => throw NI;
        public void MoveToDisplayColumn(int Line, int Column, bool Extend) => throw NI;
        public void PageUp(bool Extend, int Count) => throw NI;
        public void PageDown(bool Extend, int Count) => throw NI;
    }
    partial class ProjectItemStub {
        public bool IsDirty { get => throw NI; set => throw NI; }
        public string get_FileNames(short index) => throw NI;
        public short FileCount { get => throw NI; }
        public string Name { get => throw NI; set => throw NI; }
        public ProjectItems Collection { get => throw NI; }
        public Properties Properties { get => throw NI; }
        public DTE DTE { get => throw NI; }
        public string Kind { get => throw NI; }
        public ProjectItems ProjectItems { get => throw NI; }
        public bool get_IsOpen(string ViewKind) => throw NI;
        public object Object { get => throw NI; }
        public object get_Extender(string ExtenderName) => throw NI;
        public object ExtenderNames { get => throw NI; }
        public string ExtenderCATID { get => throw NI; }
        public bool Saved { get => throw NI; set => throw NI; }
        public ConfigurationManager ConfigurationManager { get => throw NI; }
        public Document Document { get => throw NI; }
        public Project SubProject { get => throw NI; }
        public Project ContainingProject { get => throw NI; }
        public bool SaveAs(string NewFileName) => throw NI;
        public Window Open(string ViewKind) => throw NI;
        public void Remove() => throw NI;
        public void ExpandView() => throw NI;
        public void Save(string FileName) => throw NI;
        public void Delete() => throw NI;
    }
}

namespace VisualStudioStub
{
    static class Unused
    {
        internal static Exception NI { get { return new NotImplementedException("Not modelled by the Visual Studio stand-in"); } }
    }
}
