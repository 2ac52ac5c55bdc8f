// Stand-in for the Visual Studio host objects an add-in is handed (EnvDTE80.DTE2 with its Commands,
// CommandBars, option pages and the active document; EnvDTE.AddIn; Microsoft.VisualStudio.CommandBars
// bars, controls and popups), with only the members the Comet add-in calls. One C# document is open,
// its caret at a given offset. Members the add-in does not call throw (Host.Unused.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;

namespace VisualStudioStub
{
    /// <summary>The IDE: commands, command bars ("MenuBar" with "Tools", "Code Window"), options, one open document.</summary>
    public partial class Dte : DTE2
    {
        readonly CommandsStub commands = new CommandsStub();
        readonly CommandBarsStub bars = new CommandBarsStub();
        readonly Dictionary<string, PropertiesStub> options = new Dictionary<string, PropertiesStub>();

        public Dte(SourceText source, int caretOffset)
        {
            ActiveDocument = new DocumentStub(source, caretOffset);
            bars.Add("MenuBar").With(MsoControlType.msoControlPopup, "Tools");
            bars.Add("Code Window");
            // The C# text editor options, as a fresh install has them.
            options["TextEditor/CSharp"] = new PropertiesStub(new Dictionary<string, object> {
                { "TabSize", 4 }, { "IndentSize", 4 }, { "InsertTabs", false }, { "IndentStyle", 2 } });
        }

        public Commands Commands { get { return commands; } }
        public object CommandBars { get { return bars; } }
        public Document ActiveDocument { get; private set; }
        public EnvDTE.Properties get_Properties(string Category, string Page) { return options[Category + "/" + Page]; }
    }

    public partial class AddInStub : AddIn
    {
        public AddInStub(string progId) { ProgID = progId; }
        public string ProgID { get; private set; }
    }

    /// <summary>The named commands; a command's full name is the add-in's ProgID, a dot and its name.</summary>
    public partial class CommandsStub : Commands2
    {
        readonly List<CommandStub> items = new List<CommandStub>();

        public Command AddNamedCommand(AddIn AddInInstance, string Name, string ButtonText, string Tooltip, bool MSOButton, int Bitmap, ref object[] ContextUIGUIDs, int vsCommandDisabledFlagsValue)
        {
            var c = new CommandStub(AddInInstance.ProgID + "." + Name, ButtonText);
            items.Add(c);
            return c;
        }

        public Command Item(object index, int ID)
        {
            var c = items.FirstOrDefault(x => x.Name == (string)index);
            if (c == null) throw new ArgumentException("No command named " + index);
            return c;
        }
    }

    public partial class CommandStub : Command
    {
        readonly string buttonText;
        public CommandStub(string name, string buttonText) { Name = name; this.buttonText = buttonText; }
        public string Name { get; private set; }

        /// <summary>Puts a button for the command on a command bar, at a 1-based position.</summary>
        public object AddControl(object Owner, int Position)
        {
            return ((CommandBarStub)Owner).ControlsList.Insert(Position, new ControlStub(buttonText, null));
        }
    }

    public partial class CommandBarsStub : CommandBars
    {
        readonly List<CommandBarStub> bars = new List<CommandBarStub>();
        internal CommandBarStub Add(string name) { var b = new CommandBarStub(name); bars.Add(b); return b; }
        public CommandBar this[object Index] { get { return bars.First(b => b.Name == (string)Index); } }
    }

    public partial class CommandBarStub : CommandBar
    {
        internal readonly ControlsStub ControlsList = new ControlsStub();
        public CommandBarStub(string name) { Name = name; }
        public string Name { get; set; }
        public CommandBarControls Controls { get { return ControlsList; } }
        internal CommandBarStub With(MsoControlType type, string caption) { ((ControlStub)ControlsList.Add(type)).Caption = caption; return this; }
    }

    public partial class ControlsStub : CommandBarControls
    {
        readonly List<ControlStub> items = new List<ControlStub>();

        /// <summary>A control by caption or by 1-based index.</summary>
        public CommandBarControl this[object Index]
        {
            get { return Index is string s ? items.First(c => c.Caption == s) : items[Convert.ToInt32(Index) - 1]; }
        }

        /// <summary>Adds a control (a popup has a bar of its own) before the 1-based Before, or last.</summary>
        public CommandBarControl Add(object Type, object Id = null, object Parameter = null, object Before = null, object Temporary = null)
        {
            bool popup = Type is MsoControlType t && t == MsoControlType.msoControlPopup;
            return Insert(Before is int b ? b : items.Count + 1, new ControlStub("", popup ? new CommandBarStub("") : null));
        }

        internal ControlStub Insert(int position, ControlStub c)
        {
            items.Insert(Math.Min(Math.Max(position, 1), items.Count + 1) - 1, c);
            c.Owner = this;
            return c;
        }

        internal void Remove(ControlStub c) { items.Remove(c); }
        public int Count { get { return items.Count; } }
    }

    /// <summary>A button or a popup menu on a command bar.</summary>
    public partial class ControlStub : CommandBarPopup
    {
        internal ControlsStub Owner;
        readonly CommandBarStub bar;
        public ControlStub(string caption, CommandBarStub bar) { Caption = caption; this.bar = bar; }
        public string Caption { get; set; }
        public CommandBar CommandBar { get { return bar; } }
        public void Delete(object Temporary) { Owner.Remove(this); }
    }

    public partial class PropertiesStub : EnvDTE.Properties
    {
        readonly List<Property> items;
        public PropertiesStub(Dictionary<string, object> values) { items = values.Select(v => (Property)new PropertyStub(v.Key, v.Value)).ToList(); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public partial class PropertyStub : Property
    {
        public PropertyStub(string name, object value) { Name = name; Value = value; }
        public string Name { get; private set; }
        public object Value { get; set; }
    }

    /// <summary>The open document: its selection (the caret) and its project item's code model.</summary>
    public partial class DocumentStub : Document
    {
        public DocumentStub(SourceText source, int caretOffset)
        {
            Selection = new SelectionStub(new Point(source, caretOffset));
            ProjectItem = new ProjectItemStub(new FileCodeModelStub(source));
        }
        public object Selection { get; private set; }
        public ProjectItem ProjectItem { get; private set; }
    }

    public partial class SelectionStub : TextSelection
    {
        public SelectionStub(Point caret) { AnchorPoint = caret; }
        public VirtualPoint AnchorPoint { get; private set; }
    }

    public partial class ProjectItemStub : ProjectItem
    {
        public ProjectItemStub(FileCodeModel model) { FileCodeModel = model; }
        public FileCodeModel FileCodeModel { get; private set; }
    }
}
