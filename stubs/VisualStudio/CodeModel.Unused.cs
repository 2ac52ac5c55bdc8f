// Stand-in for Visual Studio (see CodeModel.cs): the interface members the Comet add-in never calls.
// They throw, so a call the stand-in does not model shows at once.
using System;
using System.Collections;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using static VisualStudioStub.Unused;

namespace VisualStudioStub
{
    partial class Point {
        public DTE DTE { get => throw NI; }
        public TextDocument Parent { get => throw NI; }
        public int DisplayColumn { get => throw NI; }
        public bool AtEndOfDocument { get => throw NI; }
        public bool AtStartOfDocument { get => throw NI; }
        public bool AtEndOfLine { get => throw NI; }
        public bool AtStartOfLine { get => throw NI; }
        public CodeElement get_CodeElement(vsCMElement Scope) => throw NI;
        public bool EqualTo(TextPoint Point) => throw NI;
        public bool LessThan(TextPoint Point) => throw NI;
        public bool GreaterThan(TextPoint Point) => throw NI;
        public bool TryToShow(vsPaneShowHow How, object PointOrCount) => throw NI;
        public void CharLeft(int Count) => throw NI;
        public void CharRight(int Count) => throw NI;
        public void EndOfLine() => throw NI;
        public void StartOfLine() => throw NI;
        public void EndOfDocument() => throw NI;
        public void StartOfDocument() => throw NI;
        public void WordLeft(int Count) => throw NI;
        public void WordRight(int Count) => throw NI;
        public void LineUp(int Count) => throw NI;
        public void LineDown(int Count) => throw NI;
        public void MoveToPoint(TextPoint Point) => throw NI;
        public void SetBookmark() => throw NI;
        public void ClearBookmark() => throw NI;
        public bool NextBookmark() => throw NI;
        public bool PreviousBookmark() => throw NI;
        public void InsertFromFile(string File) => throw NI;
        public string GetLines(int Start, int ExclusiveEnd) => throw NI;
        public void Copy(object PointOrCount, bool Append) => throw NI;
        public void Cut(object PointOrCount, bool Append) => throw NI;
        public void Delete(object PointOrCount) => throw NI;
        public void Paste() => throw NI;
        public bool ReadOnly(object PointOrCount) => throw NI;
        public bool FindPattern(string Pattern, int vsFindOptionsValue, ref EditPoint EndPoint, ref TextRanges Tags) => throw NI;
        public bool ReplacePattern(TextPoint Point, string Pattern, string Replace, int vsFindOptionsValue, ref TextRanges Tags) => throw NI;
        public void Indent(TextPoint Point, int Count) => throw NI;
        public void Unindent(TextPoint Point, int Count) => throw NI;
        public void SmartFormat(TextPoint Point) => throw NI;
        public void OutlineSection(object PointOrCount) => throw NI;
        public void ReplaceText(object PointOrCount, string Text, int Flags) => throw NI;
        public void ChangeCase(object PointOrCount, vsCaseOptions How) => throw NI;
        public void DeleteWhitespace(vsWhitespaceOptions Direction) => throw NI;
        public int VirtualCharOffset { get => throw NI; }
        public int VirtualDisplayColumn { get => throw NI; }
    }
    partial class FileCodeModelStub {
        public DTE DTE { get => throw NI; }
        public ProjectItem Parent { get => throw NI; }
        public CodeElements CodeElements { get => throw NI; }
        public CodeNamespace AddNamespace(string Name, object Position) => throw NI;
        public CodeClass AddClass(string Name, object Position, object Bases, object ImplementedInterfaces, vsCMAccess Access) => throw NI;
        public CodeInterface AddInterface(string Name, object Position, object Bases, vsCMAccess Access) => throw NI;
        public CodeFunction AddFunction(string Name, vsCMFunction Kind, object Type, object Position, vsCMAccess Access) => throw NI;
        public CodeVariable AddVariable(string Name, object Type, object Position, vsCMAccess Access) => throw NI;
        public CodeAttribute AddAttribute(string Name, string Value, object Position) => throw NI;
        public CodeStruct AddStruct(string Name, object Position, object Bases, object ImplementedInterfaces, vsCMAccess Access) => throw NI;
        public CodeEnum AddEnum(string Name, object Position, object Bases, vsCMAccess Access) => throw NI;
        public CodeDelegate AddDelegate(string Name, object Type, object Position, vsCMAccess Access) => throw NI;
        public void Remove(object Element) => throw NI;
    }
    partial class Elements {
        public DTE DTE { get => throw NI; }
        public object Parent { get => throw NI; }
        public void Reserved1(object Element) => throw NI;
        public bool CreateUniqueID(string Prefix, ref string NewName) => throw NI;
    }
    partial class TypeRef {
        public DTE DTE { get => throw NI; }
        public object Parent { get => throw NI; }
        public vsCMTypeRef TypeKind { get => throw NI; }
        public CodeType CodeType { get => throw NI; set => throw NI; }
        public CodeTypeRef ElementType { get => throw NI; set => throw NI; }
        public int Rank { get => throw NI; set => throw NI; }
        public CodeTypeRef CreateArrayType(int Rank) => throw NI;
    }
    partial class ParameterElement {
        public DTE DTE { get => throw NI; }
        public CodeElements Collection { get => throw NI; }
        public string FullName { get => throw NI; }
        public ProjectItem ProjectItem { get => throw NI; }
        public vsCMElement Kind { get => throw NI; }
        public bool IsCodeType { get => throw NI; }
        public vsCMInfoLocation InfoLocation { get => throw NI; }
        public CodeElements Children { get => throw NI; }
        public string Language { get => throw NI; }
        public TextPoint StartPoint { get => throw NI; }
        public TextPoint EndPoint { get => throw NI; }
        public object ExtenderNames { get => throw NI; }
        public object get_Extender(string ExtenderName) => throw NI;
        public string ExtenderCATID { get => throw NI; }
        public CodeElement Parent { get => throw NI; }
        public CodeElements Attributes { get => throw NI; }
        public string DocComment { get => throw NI; set => throw NI; }
        public TextPoint GetStartPoint(vsCMPart Part) => throw NI;
        public TextPoint GetEndPoint(vsCMPart Part) => throw NI;
        public CodeAttribute AddAttribute(string Name, string Value, object Position) => throw NI;
    }
    partial class Element {
        public DTE DTE { get => throw NI; }
        public CodeElements Collection { get => throw NI; }
        public string FullName { get => throw NI; }
        public ProjectItem ProjectItem { get => throw NI; }
        public vsCMElement Kind { get => throw NI; }
        public bool IsCodeType { get => throw NI; }
        public vsCMInfoLocation InfoLocation { get => throw NI; }
        public CodeElements Children { get => throw NI; }
        public string Language { get => throw NI; }
        public object ExtenderNames { get => throw NI; }
        public object get_Extender(string ExtenderName) => throw NI;
        public string ExtenderCATID { get => throw NI; }
    }
    partial class ClassElement {
        public object Parent { get => throw NI; }
        public CodeNamespace Namespace { get => throw NI; }
        public vsCMAccess Access { get => throw NI; set => throw NI; }
        public CodeElements Attributes { get => throw NI; }
        public string DocComment { get => throw NI; set => throw NI; }
        public string Comment { get => throw NI; set => throw NI; }
        public bool get_IsDerivedFrom(string FullName) => throw NI;
        public CodeElements DerivedTypes { get => throw NI; }
        public CodeElements ImplementedInterfaces { get => throw NI; }
        public bool IsAbstract { get => throw NI; set => throw NI; }
        public CodeElement AddBase(object Base, object Position) => throw NI;
        public CodeAttribute AddAttribute(string Name, string Value, object Position) => throw NI;
        public void RemoveBase(object Element) => throw NI;
        public void RemoveMember(object Element) => throw NI;
        public CodeInterface AddImplementedInterface(object Base, object Position) => throw NI;
        public CodeVariable AddVariable(string Name, object Type, object Position, vsCMAccess Access, object Location) => throw NI;
        public CodeProperty AddProperty(string GetterName, string PutterName, object Type, object Position, vsCMAccess Access, object Location) => throw NI;
        public CodeClass AddClass(string Name, object Position, object Bases, object ImplementedInterfaces, vsCMAccess Access) => throw NI;
        public CodeStruct AddStruct(string Name, object Position, object Bases, object ImplementedInterfaces, vsCMAccess Access) => throw NI;
        public CodeEnum AddEnum(string Name, object Position, object Bases, vsCMAccess Access) => throw NI;
        public CodeDelegate AddDelegate(string Name, object Type, object Position, vsCMAccess Access) => throw NI;
        public void RemoveInterface(object Element) => throw NI;
    }
    partial class FunctionElement {
        public object Parent { get => throw NI; }
        public string get_Prototype(int Flags) => throw NI;
        public CodeTypeRef Type { get => throw NI; set => throw NI; }
        public vsCMAccess Access { get => throw NI; set => throw NI; }
        public bool IsOverloaded { get => throw NI; }
        public bool MustImplement { get => throw NI; set => throw NI; }
        public CodeElements Overloads { get => throw NI; }
        public CodeElements Attributes { get => throw NI; }
        public string DocComment { get => throw NI; set => throw NI; }
        public string Comment { get => throw NI; set => throw NI; }
        public bool CanOverride { get => throw NI; set => throw NI; }
        public CodeAttribute AddAttribute(string Name, string Value, object Position) => throw NI;
        public void RemoveParameter(object Element) => throw NI;
    }
    partial class VariableElement {
        public object Parent { get => throw NI; }
        public object InitExpression { get => throw NI; set => throw NI; }
        public string get_Prototype(int Flags) => throw NI;
        public bool IsConstant { get => throw NI; set => throw NI; }
        public CodeElements Attributes { get => throw NI; }
        public string DocComment { get => throw NI; set => throw NI; }
        public string Comment { get => throw NI; set => throw NI; }
        public CodeAttribute AddAttribute(string Name, string Value, object Position) => throw NI;
    }
    partial class PropertyElement {
        public CodeClass Parent { get => throw NI; }
        public string get_Prototype(int Flags) => throw NI;
        public CodeFunction Getter { get => throw NI; set => throw NI; }
        public CodeElements Attributes { get => throw NI; }
        public string DocComment { get => throw NI; set => throw NI; }
        public string Comment { get => throw NI; set => throw NI; }
        public CodeAttribute AddAttribute(string Name, string Value, object Position) => throw NI;
    }
}
