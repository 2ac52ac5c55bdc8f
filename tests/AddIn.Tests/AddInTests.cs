using System;
using System.Linq;
using Comet;
using Comet.Infrastructure;
using EnvDTE;
using Extensibility;
using VisualStudioStub;
using Xunit;

// The fields command shows a WinForms dialog on the test's thread: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AddInTests
{
    const string Shapes = @"class Shape
{
    public Shape(string label) { }
    public Shape(string label, int layer) { }
}

class Circle : Shape
{
    private int m_count;
    protected string name;
    public static int Total;
    public const int Max = 3;
    public int Area { get { return 0; } }
    public static string Unit { get; set; }
    public double Radius { get; set; }
}
";

    /// <summary>The document with the caret in the named class, the add-in loaded as at IDE startup.</summary>
    static (SourceText, Connect) Load(string text, string className)
    {
        var source = new SourceText(text);
        var dte = new Dte(source, text.IndexOf("class " + className));
        var connect = new Connect();
        Array custom = new object[0];
        connect.OnConnection(dte, ext_ConnectMode.ext_cm_Startup, new AddInStub("Comet.Connect"), ref custom);
        return (source, connect);
    }

    static bool Exec(Connect connect, string command)
    {
        object varIn = null, varOut = null; bool handled = false;
        connect.Exec("Comet.Connect." + command, vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
        return handled;
    }

    static CodeClass ClassOf(SourceText source, string name)
    {
        return (CodeClass)new FileCodeModelStub(source).CodeElementFromPoint(new VisualStudioStub.Point(source, source.Text.IndexOf("class " + name)), vsCMElement.vsCMElementClass);
    }

    [Fact]
    public void FieldsCommand_InsertsConstructorForTheTickedMembers()
    {
        var (source, connect) = Load(Shapes, "Circle");
        using (new User("m_count", "Radius"))
            Assert.True(Exec(connect, "GenerateConstructorFromPropertiesFields"));

        Assert.Contains("public Circle(double radius, int count)", source.Text);
        Assert.Contains("this.m_count = count;", source.Text);
        Assert.Contains("this.Radius = radius;", source.Text);
        Assert.DoesNotContain("this.name", source.Text);
    }

    [Fact]
    public void SuperclassCommand_AddsEachBaseConstructorWithBaseCall()
    {
        var (source, connect) = Load(Shapes, "Circle");
        Assert.True(Exec(connect, "GenerateConstructorsFromSuperclass"));

        Assert.Contains("public Circle(string label) : base(label)", source.Text);
        Assert.Contains("public Circle(string label, int layer) : base(label, layer)", source.Text);
    }

    [Fact]
    public void ParameterNames_DropTheMemberPrefixAndLowerTheFirstLetter()
    {
        Assert.Equal("count", CometUtils.BeautifyParameterName("m_count"));
        Assert.Equal("name", CometUtils.BeautifyParameterName("Name"));
        Assert.ThrowsAny<ArgumentException>(() => CometUtils.BeautifyParameterName(""));
    }

    [Fact]
    public void DataMembers_LeaveOutStaticMembersAndPropertiesWithoutSetter()
    {
        var members = CometUtils.ExtractDataMembers(ClassOf(new SourceText(Shapes), "Circle"));

        Assert.Equal(new[] { "m_count", "name" }, members.Fields.Select(f => f.Name));
        Assert.Equal(new[] { "Radius" }, members.Properties.Select(p => p.Name));
    }

    [Fact]
    public void BaseConstructors_AlreadyThereAreNotAddedAgain()
    {
        var source = new SourceText(Shapes.Replace("    private int m_count;", "    public Circle(string text) { }\n    private int m_count;"));
        CometUtils.GenerateConstructorsFromSuperclass(ClassOf(source, "Circle"));
        CometUtils.GenerateConstructorsFromSuperclass(ClassOf(source, "Circle"));

        Assert.Equal(3, source.Text.Split(new[] { "public Circle(" }, StringSplitOptions.None).Length);
        Assert.Contains("public Circle(string label, int layer) : base(label, layer)", source.Text);
    }

    [Fact]
    public void Assignments_FollowTheParameterOrder()
    {
        var source = new SourceText("class Point3\n{\n    int x;\n    int y;\n    int z;\n}\n");
        var codeClass = ClassOf(source, "Point3");
        CometUtils.GenerateConstructorFromDataMembers(codeClass, codeClass.Members.OfType<CodeElement>().ToList());

        string text = source.Text;
        Assert.Contains("public Point3(int x, int y, int z)", text);
        Assert.True(text.IndexOf("this.x = x;") < text.IndexOf("this.y = y;") && text.IndexOf("this.y = y;") < text.IndexOf("this.z = z;"), text);
    }
}
