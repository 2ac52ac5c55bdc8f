// Stand-in for a game pad (an Xbox 360 controller on player one), which this machine does not have.
// It attaches a virtual game controller to the SDL library that MonoGame loads (SDL's virtual
// joystick API), so MonoGame's GamePad.GetState sees a connected pad, and plays a script of button
// presses and stick positions on it. Started by the command-line option --pad <script file>,
// before the game's Main runs; the game's own code is not changed for it.
//
// Script: one step a line, "<seconds from start> <control> [value]", '#' starts a comment.
//   Buttons A B X Y Back Start LB RB LS RS Up Down Left Right (Up..Right: the D-pad):
//     no value = press (held 0.15 s), "down" = hold, "up" = release.
//   Sticks and triggers LX LY RX RY (-1..1, +Y = up as in XNA) and LT RT (0..1): the value is held.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace Comet.Stubs
{
    public static class VirtualGamePad
    {
        const uint SDL_INIT_GAMECONTROLLER = 0x2000;
        const float PressSeconds = 0.15f;

        // SDL_GameControllerButton and SDL_GameControllerAxis numbers.
        static readonly Dictionary<string, int> Buttons = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            ["A"] = 0, ["B"] = 1, ["X"] = 2, ["Y"] = 3, ["Back"] = 4, ["Start"] = 6, ["LS"] = 7, ["RS"] = 8,
            ["LB"] = 9, ["RB"] = 10, ["Up"] = 11, ["Down"] = 12, ["Left"] = 13, ["Right"] = 14,
        };
        static readonly Dictionary<string, int> Axes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            ["LX"] = 0, ["LY"] = 1, ["RX"] = 2, ["RY"] = 3, ["LT"] = 4, ["RT"] = 5,
        };

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate uint WasInitFn(uint flags);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int AttachVirtualExFn(IntPtr desc);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate IntPtr JoystickOpenFn(int index);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int SetVirtualButtonFn(IntPtr joystick, int button, byte value);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int SetVirtualAxisFn(IntPtr joystick, int axis, short value);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate IntPtr GetErrorFn();

        struct Step { public float Time; public string Control; public string Value; }

        /// <summary>Runs before Main: starts the pad when the command line asks for it.</summary>
        [ModuleInitializer]
        internal static void StartFromCommandLine()
        {
            string[] args = Environment.GetCommandLineArgs();
            int i = Array.IndexOf(args, "--pad");
            if (i >= 0 && i + 1 < args.Length)
                Start(File.ReadAllText(args[i + 1]));
        }

        /// <summary>Attaches the pad once SDL's game controller support is up, then plays the script.</summary>
        public static Thread Start(string script)
        {
            List<Step> steps = Parse(script);
            var thread = new Thread(() => Run(steps)) { IsBackground = true, Name = "VirtualGamePad" };
            thread.Start();
            return thread;
        }

        static List<Step> Parse(string script)
        {
            var steps = new List<Step>();
            foreach (string raw in script.Split('\n'))
            {
                string line = raw.Split('#')[0].Trim();
                if (line.Length == 0)
                    continue;
                string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                var step = new Step { Time = float.Parse(f[0], CultureInfo.InvariantCulture), Control = f[1], Value = f.Length > 2 ? f[2] : null };
                if (!Buttons.ContainsKey(step.Control) && !Axes.ContainsKey(step.Control))
                    throw new FormatException("Unknown pad control: " + line);
                if (step.Value == null && Buttons.ContainsKey(step.Control))
                {
                    steps.Add(new Step { Time = step.Time, Control = step.Control, Value = "down" });
                    steps.Add(new Step { Time = step.Time + PressSeconds, Control = step.Control, Value = "up" });
                }
                else
                    steps.Add(step);
            }
            steps.Sort((a, b) => a.Time.CompareTo(b.Time));
            return steps;
        }

        static T Fn<T>(IntPtr lib, string name) => Marshal.GetDelegateForFunctionPointer<T>(NativeLibrary.GetExport(lib, name));

        static IntPtr LoadSdl()
        {
            // The same file MonoGame loads, so both talk to one SDL.
            string[] places =
            {
                Path.Combine(AppContext.BaseDirectory, "runtimes", "linux-x64", "native", "libSDL2-2.0.so.0"),
                Path.Combine(AppContext.BaseDirectory, "libSDL2-2.0.so.0"),
            };
            foreach (string p in places)
                if (File.Exists(p))
                    return NativeLibrary.Load(p);
            return NativeLibrary.Load("libSDL2-2.0.so.0");
        }

        static void Run(List<Step> steps)
        {
            IntPtr lib = LoadSdl();
            var wasInit = Fn<WasInitFn>(lib, "SDL_WasInit");
            var attach = Fn<AttachVirtualExFn>(lib, "SDL_JoystickAttachVirtualEx");
            var open = Fn<JoystickOpenFn>(lib, "SDL_JoystickOpen");
            var setButton = Fn<SetVirtualButtonFn>(lib, "SDL_JoystickSetVirtualButton");
            var setAxis = Fn<SetVirtualAxisFn>(lib, "SDL_JoystickSetVirtualAxis");
            var getError = Fn<GetErrorFn>(lib, "SDL_GetError");

            while ((wasInit(SDL_INIT_GAMECONTROLLER) & SDL_INIT_GAMECONTROLLER) == 0)
                Thread.Sleep(20);

            // SDL_VirtualJoystickDesc (version 1): a game controller with 6 axes and 15 buttons,
            // which SDL maps in the order of its game controller buttons and axes.
            IntPtr desc = Marshal.AllocHGlobal(88);
            for (int o = 0; o < 88; o++)
                Marshal.WriteByte(desc, o, 0);
            Marshal.WriteInt16(desc, 0, 1);       // version
            Marshal.WriteInt16(desc, 2, 1);       // SDL_JOYSTICK_TYPE_GAMECONTROLLER
            Marshal.WriteInt16(desc, 4, 6);       // naxes
            Marshal.WriteInt16(desc, 6, 15);      // nbuttons
            Marshal.WriteInt32(desc, 16, 0x7FFF); // button_mask: A..DPAD_RIGHT
            Marshal.WriteInt32(desc, 20, 0x3F);   // axis_mask: all six
            Marshal.WriteIntPtr(desc, 24, Marshal.StringToHGlobalAnsi("Stand-in game pad"));
            int index = attach(desc);
            if (index < 0)
                throw new InvalidOperationException("SDL could not attach the virtual pad: " + Marshal.PtrToStringAnsi(getError()));
            IntPtr pad = open(index);
            Console.WriteLine("[pad] attached as joystick {0}", index);

            // Triggers rest at 0, which SDL's controller mapping reads as released.
            setAxis(pad, 4, short.MinValue);
            setAxis(pad, 5, short.MinValue);

            var clock = System.Diagnostics.Stopwatch.StartNew();
            foreach (Step s in steps)
            {
                int wait = (int)(s.Time * 1000 - clock.ElapsedMilliseconds);
                if (wait > 0)
                    Thread.Sleep(wait);
                if (Buttons.TryGetValue(s.Control, out int b))
                {
                    setButton(pad, b, (byte)(s.Value.Equals("down", StringComparison.OrdinalIgnoreCase) ? 1 : 0));
                }
                else
                {
                    int a = Axes[s.Control];
                    float v = float.Parse(s.Value, CultureInfo.InvariantCulture);
                    if (a == 1 || a == 3)
                        v = -v;                                   // SDL's Y grows downwards
                    short raw = a >= 4 ? (short)(-32768 + Math.Clamp(v, 0f, 1f) * 65535)  // triggers: full range
                                       : (short)(Math.Clamp(v, -1f, 1f) * 32767);
                    setAxis(pad, a, raw);
                }
                Console.WriteLine("[pad] {0,6:0.00} {1} {2}", clock.Elapsed.TotalSeconds, s.Control, s.Value);
            }
        }
    }
}
