// Stand-in for Visual Studio's C# editor buffer and code model (EnvDTE TextPoint/EditPoint/VirtualPoint,
// FileCodeModel, CodeElements, CodeClass, CodeFunction, CodeVariable, CodeProperty, CodeParameter,
// CodeTypeRef) over one C# source text, with only the members the Comet add-in calls. A small parser
// reads classes (name, bases, body) and their members (fields, properties, constructors, methods) from
// the current text each time they are asked for; points move with the text inserted before them.
// Bases are the classes of the same text. Line breaks are kept as one '\n' each, as Visual Studio
// counts a line break as one character. Members the add-in does not call throw (CodeModel.Unused.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;

namespace VisualStudioStub
{
    /// <summary>The text of one open C# document.</summary>
    public class SourceText
    {
        readonly List<Point> points = new List<Point>();
        public string Text { get; private set; }

        public SourceText(string text) { Text = text.Replace("\r\n", "\n"); }

        internal void Track(Point p) { points.Add(p); }

        /// <summary>Inserts at an offset; points after it move on, and so does the point that inserts.</summary>
        internal void Insert(int at, string s, Point by)
        {
            s = s.Replace("\r\n", "\n");
            Text = Text.Insert(at, s);
            foreach (var p in points)
                if (p.Offset > at || p == by) p.Offset += s.Length;
        }

        internal int LineStart(int line)
        {
            int o = 0;
            for (int l = 1; l < line; l++) { o = Text.IndexOf('\n', o); if (o < 0) throw new ArgumentException("No line " + line); o++; }
            return o;
        }

        internal int LineOf(int offset) { int n = 1; for (int i = 0; i < offset; i++) if (Text[i] == '\n') n++; return n; }

        internal int LineLengthAt(int offset)
        {
            int s = Text.LastIndexOf('\n', Math.Max(0, offset - 1)) + 1; if (offset == 0) s = 0;
            int e = Text.IndexOf('\n', offset); return (e < 0 ? Text.Length : e) - s;
        }
    }

    /// <summary>A position in the text: TextPoint, VirtualPoint and EditPoint in one.</summary>
    public partial class Point : EditPoint, VirtualPoint
    {
        readonly SourceText src;
        internal int Offset;

        public Point(SourceText src, int offset) { this.src = src; Offset = offset; src.Track(this); }

        int LineStartOffset { get { return Offset == 0 ? 0 : src.Text.LastIndexOf('\n', Offset - 1) + 1; } }
        public int AbsoluteCharOffset { get { return Offset + 1; } }
        public int Line { get { return src.LineOf(Offset); } }
        public int LineCharOffset { get { return Offset - LineStartOffset + 1; } }
        public int LineLength { get { return src.LineLengthAt(Offset); } }
        public EditPoint CreateEditPoint() { return new Point(src, Offset); }

        public void Insert(string Text) { src.Insert(Offset, Text, this); }

        public string GetText(object PointOrCount)
        {
            int to = PointOrCount is Point p ? p.Offset : Offset + Convert.ToInt32(PointOrCount);
            to = Math.Max(0, Math.Min(src.Text.Length, to));
            return src.Text.Substring(Math.Min(Offset, to), Math.Abs(to - Offset));
        }

        public void MoveToAbsoluteOffset(int Offset)
        {
            if (Offset < 1 || Offset > src.Text.Length + 1) throw new ArgumentException("Offset out of the document");
            this.Offset = Offset - 1;
        }

        public void MoveToLineAndOffset(int Line, int Offset)
        {
            int s = src.LineStart(Line);
            if (Offset < 1 || Offset - 1 > src.LineLengthAt(s)) throw new ArgumentException("Offset out of the line");
            this.Offset = s + Offset - 1;
        }

        /// <summary>Inserts spaces from the point's column up to the given column; nothing if already past it.</summary>
        public void PadToColumn(int Column)
        {
            if (Column > LineCharOffset) Insert(new string(' ', Column - LineCharOffset));
        }
    }

    /// <summary>The code model of the document.</summary>
    public partial class FileCodeModelStub : FileCodeModel
    {
        readonly SourceText src;
        public FileCodeModelStub(SourceText src) { this.src = src; }

        public string Language { get { return CodeModelLanguageConstants.vsCMLanguageCSharp; } }

        /// <summary>The innermost class around the point (the only scope the stand-in knows).</summary>
        public CodeElement CodeElementFromPoint(TextPoint Point, vsCMElement Scope)
        {
            int at = ((Point)Point).Offset;
            var d = Parser.Parse(src.Text).Where(c => c.Start <= at && at <= c.End).OrderBy(c => c.End - c.Start).FirstOrDefault();
            if (Scope != vsCMElement.vsCMElementClass || d == null) throw new ArgumentException("No element of this kind at the point");
            return new ClassElement(src, d);
        }
    }

    /// <summary>A list of code elements (or parameters), numbered from 1.</summary>
    public partial class Elements : CodeElements
    {
        readonly List<object> items;
        public Elements(IEnumerable<object> items) { this.items = items.ToList(); }
        public int Count { get { return items.Count; } }
        public CodeElement Item(object index)
        {
            return (CodeElement)(index is string s ? items.First(x => ((CodeElement)x).Name == s) : items[Convert.ToInt32(index) - 1]);
        }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>A type as written in the source.</summary>
    public partial class TypeRef : CodeTypeRef
    {
        static readonly Dictionary<string, string> keywords = new Dictionary<string, string> {
            { "int", "System.Int32" }, { "long", "System.Int64" }, { "short", "System.Int16" }, { "byte", "System.Byte" },
            { "bool", "System.Boolean" }, { "char", "System.Char" }, { "string", "System.String" }, { "object", "System.Object" },
            { "double", "System.Double" }, { "float", "System.Single" }, { "decimal", "System.Decimal" } };
        public TypeRef(string text) { AsString = text; }
        public string AsString { get; private set; }
        public string AsFullName { get { return keywords.TryGetValue(AsString, out var f) ? f : AsString; } }
    }

    /// <summary>A parameter of a function, as it stands in the text.</summary>
    public partial class ParameterElement : CodeParameter
    {
        public ParameterElement(Parser.Param p) { Name = p.Name; Type = new TypeRef(p.Type); }
        public string Name { get; set; }
        public CodeTypeRef Type { get; set; }
    }

    /// <summary>A declaration found by start point; its details are read again from the current text.</summary>
    public abstract partial class Element : CodeElement
    {
        protected readonly SourceText src;
        protected readonly Point start, end;
        readonly string kindOfDecl;

        protected Element(SourceText src, Parser.Decl d)
        {
            this.src = src; kindOfDecl = d.Kind;
            start = new Point(src, d.Start); end = new Point(src, d.End);
        }

        /// <summary>This declaration as the parser reads it now.</summary>
        internal Parser.Decl Decl
        {
            get
            {
                var all = Parser.Parse(src.Text);
                return all.Concat(all.SelectMany(c => c.Members)).First(x => x.Start == start.Offset && x.Kind == kindOfDecl);
            }
        }

        internal int EndOffset { get { return end.Offset; } }
        public string Name { get { return Decl.Name; } set { throw new NotImplementedException(); } }
        public TextPoint StartPoint { get { return start.CreateEditPoint(); } }
        public TextPoint EndPoint { get { return end.CreateEditPoint(); } }
        public TextPoint GetStartPoint(vsCMPart Part) { return StartPoint; }
        public TextPoint GetEndPoint(vsCMPart Part) { return EndPoint; }

        protected vsCMAccess AccessOf(Parser.Decl d)
        {
            if (d.Mods.Contains("public")) return vsCMAccess.vsCMAccessPublic;
            if (d.Mods.Contains("protected")) return d.Mods.Contains("internal") ? vsCMAccess.vsCMAccessProjectOrProtected : vsCMAccess.vsCMAccessProtected;
            return d.Mods.Contains("internal") ? vsCMAccess.vsCMAccessProject : vsCMAccess.vsCMAccessPrivate;
        }

        internal static CodeElement Of(SourceText src, Parser.Decl d)
        {
            switch (d.Kind)
            {
                case "function": return new FunctionElement(src, d);
                case "variable": return new VariableElement(src, d);
                case "property": return new PropertyElement(src, d);
                default: return new ClassElement(src, d);
            }
        }
    }

    public partial class ClassElement : Element, CodeClass
    {
        public ClassElement(SourceText src, Parser.Decl d) : base(src, d) { }

        public CodeElements Members { get { return new Elements(Decl.Members.Select(m => Of(src, m))); } }

        public CodeElements Bases
        {
            get
            {
                var all = Parser.Parse(src.Text);
                return new Elements(Decl.Bases.Select(b => all.FirstOrDefault(c => c.Name == b)).Where(c => c != null)
                    .Select(c => new ClassElement(src, c)));
            }
        }

        /// <summary>Adds an empty function after the given member, or first in the class for Position 0.</summary>
        public CodeFunction AddFunction(string Name, vsCMFunction Kind, object Type, object Position, vsCMAccess Access, object Location)
        {
            var d = Decl;
            string line = src.Text.Substring(src.LineStart(src.LineOf(d.Start)));
            string indent = line.Substring(0, line.Length - line.TrimStart(' ', '\t').Length) + "    ";
            string access = Access == vsCMAccess.vsCMAccessPublic ? "public" : Access == vsCMAccess.vsCMAccessProtected ? "protected"
                : Access == vsCMAccess.vsCMAccessProject ? "internal" : "private";
            string type = Kind == vsCMFunction.vsCMFunctionConstructor ? "" : (Type is CodeTypeRef t ? t.AsString : "void") + " ";
            string text = access + " " + type + Name + "()\n" + indent + "{\n" + indent + "}";

            int at;
            if (Position is Element after) { at = after.EndOffset; src.Insert(at, "\n\n" + indent + text, null); at += 2 + indent.Length; }
            else if (Convert.ToInt32(Position) == 0) { at = d.BodyOpen + 1; src.Insert(at, "\n" + indent + text + "\n", null); at += 1 + indent.Length; }
            else throw new ArgumentException("The stand-in places a function first or after a member");
            return (CodeFunction)Of(src, Parser.Parse(src.Text).SelectMany(c => c.Members).First(m => m.Start == at));
        }
    }

    public partial class FunctionElement : Element, CodeFunction
    {
        readonly bool? shared;
        public FunctionElement(SourceText src, Parser.Decl d, bool? shared = null) : base(src, d) { this.shared = shared; }

        public vsCMFunction FunctionKind
        {
            get { var d = Decl; return d.Type == "" && d.Name == d.ClassName ? vsCMFunction.vsCMFunctionConstructor : vsCMFunction.vsCMFunctionFunction; }
        }
        public bool IsShared { get { return shared ?? Decl.Mods.Contains("static"); } set { throw new NotImplementedException(); } }
        public CodeElements Parameters { get { return new Elements(Decl.Params.Select(p => new ParameterElement(p))); } }

        /// <summary>Adds "Type Name" to the parameter list: Position 0 first, n after the n-th, -1 last.</summary>
        public CodeParameter AddParameter(string Name, object Type, object Position)
        {
            var ps = Decl.Params;
            string text = (Type is CodeTypeRef t ? t.AsString : (string)Type) + " " + Name;
            int n = Convert.ToInt32(Position);
            if (n < 0 || n > ps.Count) n = ps.Count;
            if (ps.Count == 0) src.Insert(Decl.ParenOpen + 1, text, null);
            else if (n == 0) src.Insert(ps[0].Start, text + ", ", null);
            else src.Insert(ps[n - 1].End, ", " + text, null);
            return new ParameterElement(new Parser.Param { Name = Name, Type = text.Substring(0, text.Length - Name.Length - 1) });
        }
    }

    public partial class VariableElement : Element, CodeVariable
    {
        public VariableElement(SourceText src, Parser.Decl d) : base(src, d) { }
        public CodeTypeRef Type { get { return new TypeRef(Decl.Type); } set { throw new NotImplementedException(); } }
        public bool IsShared { get { var m = Decl.Mods; return m.Contains("static") || m.Contains("const"); } set { throw new NotImplementedException(); } }
        public vsCMAccess Access { get { return AccessOf(Decl); } set { throw new NotImplementedException(); } }
    }

    public partial class PropertyElement : Element, CodeProperty
    {
        public PropertyElement(SourceText src, Parser.Decl d) : base(src, d) { }
        public CodeTypeRef Type { get { return new TypeRef(Decl.Type); } set { throw new NotImplementedException(); } }
        public vsCMAccess Access { get { return AccessOf(Decl); } set { throw new NotImplementedException(); } }

        /// <summary>The set accessor, or null for a property without one.</summary>
        public CodeFunction Setter
        {
            get { var d = Decl; return d.Setter == null ? null : new FunctionElement(src, d.Setter, d.Mods.Contains("static")); }
            set { throw new NotImplementedException(); }
        }
    }

    /// <summary>Reads classes and their members from C# text.</summary>
    public static class Parser
    {
        public class Param { public string Name, Type; public int Start, End; }

        public class Decl
        {
            public string Kind, Name, Type = "", ClassName;
            public int Start, End, BodyOpen, ParenOpen;
            public HashSet<string> Mods = new HashSet<string>();
            public List<string> Bases = new List<string>();
            public List<Decl> Members = new List<Decl>();
            public List<Param> Params = new List<Param>();
            public Decl Setter;
        }

        struct Tok { public int S, E; public string V; }

        static readonly HashSet<string> modifiers = new HashSet<string> { "public", "private", "protected", "internal", "static",
            "readonly", "const", "virtual", "override", "abstract", "sealed", "new", "extern", "volatile", "unsafe", "async", "partial" };

        static List<Tok> Lex(string t)
        {
            var r = new List<Tok>();
            int i = 0;
            while (i < t.Length)
            {
                char c = t[i]; int s = i;
                char n = i + 1 < t.Length ? t[i + 1] : '\0';
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '/' && n == '/' || c == '#') { while (i < t.Length && t[i] != '\n') i++; continue; }
                if (c == '/' && n == '*') { int j = t.IndexOf("*/", i + 2); i = j < 0 ? t.Length : j + 2; continue; }
                if (c == '"' || c == '\'' || (c == '@' || c == '$') && (n == '"' || n == '$' || n == '@'))
                {
                    bool verbatim = false;
                    while (t[i] != '"' && t[i] != '\'') verbatim |= t[i++] == '@';
                    char q = t[i++];
                    while (i < t.Length && t[i] != q) i += !verbatim && t[i] == '\\' ? 2 : verbatim && t[i] == q && i + 1 < t.Length && t[i + 1] == q ? 2 : 1;
                    i++;
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '@') while (i < t.Length && (char.IsLetterOrDigit(t[i]) || t[i] == '_' || t[i] == '@' || t[i] == '.')) i++;
                else i += c == '=' && n == '>' ? 2 : 1;
                r.Add(new Tok { S = s, E = Math.Min(i, t.Length), V = t.Substring(s, Math.Min(i, t.Length) - s) });
            }
            return r;
        }

        /// <summary>The index of the bracket closing the one at i.</summary>
        static int Match(List<Tok> k, int i)
        {
            int depth = 0;
            for (; i < k.Count; i++)
            {
                string v = k[i].V;
                if (v == "(" || v == "[" || v == "{") depth++;
                else if ((v == ")" || v == "]" || v == "}") && --depth == 0) return i;
            }
            return k.Count - 1;
        }

        /// <summary>Every class in the text, nested ones too, each with its members.</summary>
        public static List<Decl> Parse(string text)
        {
            var k = Lex(text);
            var classes = new List<Decl>();
            for (int i = 0; i + 1 < k.Count; i++)
            {
                if (k[i].V != "class" || i > 0 && (k[i - 1].V == ":" || k[i - 1].V == ",")) continue;
                var d = new Decl { Kind = "class", Name = k[i + 1].V };
                int s = i; while (s > 0 && modifiers.Contains(k[s - 1].V)) d.Mods.Add(k[--s].V);
                d.Start = k[s].S;
                int j = i + 2;
                for (bool inBases = false; k[j].V != "{"; j++)
                {
                    if (k[j].V == "where") inBases = false;
                    else if (k[j].V == ":") inBases = true;
                    else if (inBases && (k[j - 1].V == ":" || k[j - 1].V == ",")) d.Bases.Add(k[j].V);
                }
                d.BodyOpen = k[j].S;
                int close = Match(k, j);
                d.End = k[close].E;
                ParseMembers(text, k, j + 1, close, d);
                classes.Add(d);
            }
            return classes;
        }

        static void ParseMembers(string text, List<Tok> k, int i, int close, Decl owner)
        {
            while (i < close)
            {
                while (i < close && k[i].V == "[") i = Match(k, i) + 1;
                int hs = i, paren = -1, j = i;
                while (j < close && k[j].V != "{" && k[j].V != ";" && k[j].V != "=" && k[j].V != "=>")
                {
                    if (k[j].V == "(" && paren < 0) paren = j;
                    j = k[j].V == "(" ? Match(k, j) + 1 : j + 1;
                }
                if (j >= close) break;
                var d = new Decl { ClassName = owner.Name, Start = k[hs].S };
                int m = hs; while (modifiers.Contains(k[m].V)) d.Mods.Add(k[m++].V);
                int nameAt = (paren >= 0 ? paren : j) - 1;
                bool skip = Enumerable.Range(hs, j - hs).Any(x => k[x].V == "class" || k[x].V == "struct" || k[x].V == "interface"
                    || k[x].V == "enum" || k[x].V == "event" || k[x].V == "delegate");
                d.Name = k[nameAt].V;
                if (nameAt > m) d.Type = text.Substring(k[m].S, k[nameAt - 1].E - k[m].S);
                int end = k[j].V == "{" ? Match(k, j) : j;
                if (k[j].V != "{" || k[end + 1].V == "=")
                {
                    int depth = 0;
                    if (k[j].V == "{") end++;
                    while (end < close && !(k[end].V == ";" && depth == 0))
                    {
                        if (k[end].V == "(" || k[end].V == "{" || k[end].V == "[") depth++;
                        if (k[end].V == ")" || k[end].V == "}" || k[end].V == "]") depth--;
                        end++;
                    }
                }
                d.End = k[end].E;
                if (!skip)
                {
                    if (paren >= 0) { d.Kind = "function"; d.ParenOpen = k[paren].S; d.Params = Params(text, k, paren + 1, Match(k, paren)); }
                    else if (k[j].V == "{" || k[j].V == "=>")
                    {
                        d.Kind = "property";
                        for (int a = j + 1; k[j].V == "{" && a < Match(k, j); a++)
                            if ((k[a].V == "set" || k[a].V == "init") && (k[a - 1].V == "{" || k[a - 1].V == ";" || k[a - 1].V == "}" || modifiers.Contains(k[a - 1].V)))
                            {
                                int b = a + 1; while (k[b].V != "{" && k[b].V != ";") b++;
                                d.Setter = new Decl { Kind = "function", Name = k[a].V, ClassName = owner.Name, Start = k[a].S, End = k[k[b].V == "{" ? Match(k, b) : b].E };
                            }
                    }
                    else d.Kind = "variable";
                    owner.Members.Add(d);
                }
                i = end + 1;
            }
        }

        static List<Param> Params(string text, List<Tok> k, int i, int close)
        {
            var r = new List<Param>();
            while (i < close)
            {
                int s = i, depth = 0, eq = -1;
                for (; i < close && !(k[i].V == "," && depth == 0); i++)
                {
                    if (k[i].V == "(" || k[i].V == "[" || k[i].V == "<") depth++;
                    if (k[i].V == ")" || k[i].V == "]" || k[i].V == ">") depth--;
                    if (k[i].V == "=" && depth == 0 && eq < 0) eq = i;
                }
                int last = (eq < 0 ? i : eq) - 1, first = s;
                while (k[first].V == "[") first = Match(k, first) + 1;
                while (k[first].V == "ref" || k[first].V == "out" || k[first].V == "in" || k[first].V == "params" || k[first].V == "this") first++;
                r.Add(new Param { Name = k[last].V, Type = text.Substring(k[first].S, k[last - 1].E - k[first].S), Start = k[s].S, End = k[i - 1].E });
                i++;
            }
            return r;
        }
    }
}
