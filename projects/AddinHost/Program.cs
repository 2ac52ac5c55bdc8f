// Plays the host's part for the Comet add-in, as Visual Studio does: opens a C# file with the caret in
// a class, sets the add-in up (ext_cm_UISetup registers its commands), loads it (ext_cm_Startup,
// OnStartupComplete), asks QueryStatus and runs Exec for the named command, then prints the source.
// Usage: AddinHost <file.cs> <GenerateConstructorFromPropertiesFields|GenerateConstructorsFromSuperclass>
//                  [--class Name] [--ok [member,member]]
//   --class  the class the caret is in (default: the last class in the file)
//   --ok     answer the windows instead of a person: tick these members in the dialog, press OK
using System;
using System.IO;
using System.Linq;
using Comet;
using EnvDTE;
using Extensibility;
using VisualStudioStub;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length < 2) { Console.Error.WriteLine("usage: AddinHost <file.cs> <command> [--class Name] [--ok [member,member]]"); return 2; }
        string Option(string name) { int i = Array.IndexOf(args, name); return i >= 0 && i + 1 < args.Length ? args[i + 1] : null; }
        int ok = Array.IndexOf(args, "--ok");
        string[] ticks = ok < 0 ? null : Option("--ok") == null || Option("--ok").StartsWith("--") ? new string[0] : Option("--ok").Split(',');

        var source = new SourceText(File.ReadAllText(args[0]));
        var classes = Parser.Parse(source.Text);
        var target = Option("--class") == null ? classes.Last() : classes.First(c => c.Name == Option("--class"));
        var dte = new Dte(source, target.Start);
        var addIn = new AddInStub("Comet.Connect");
        Array custom = new object[0];

        using (ticks == null ? null : new User(ticks))
        {
            new Connect().OnConnection(dte, ext_ConnectMode.ext_cm_UISetup, addIn, ref custom);

            var connect = new Connect();
            connect.OnConnection(dte, ext_ConnectMode.ext_cm_Startup, addIn, ref custom);
            connect.OnStartupComplete(ref custom);

            string command = "Comet.Connect." + args[1];
            var status = vsCommandStatus.vsCommandStatusUnsupported;
            object text = null, varIn = null, varOut = null;
            bool handled = false;
            connect.QueryStatus(command, vsCommandStatusTextWanted.vsCommandStatusTextWantedNone, ref status, ref text);
            Console.Error.WriteLine(command + ": " + status);
            if ((status & vsCommandStatus.vsCommandStatusEnabled) != 0)
                connect.Exec(command, vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
            Console.Error.WriteLine("handled: " + handled);

            connect.OnBeginShutdown(ref custom);
            connect.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        }
        Console.Write(source.Text);
        return 0;
    }
}
