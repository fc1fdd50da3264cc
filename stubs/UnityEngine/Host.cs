/*
 * Stand-in for the engine's player loop, in its shortest form. It calls every method marked
 * [RuntimeInitializeOnLoadMethod], creates Program and calls its Start, then its Update once a frame
 * at Application.targetFrameRate. On Ctrl+C or SIGTERM it raises Application.quitting, calls
 * OnDestroy and exits. Like the engine, it calls these private methods by name.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace UnityEngine
{
    public static class Host
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        public static void Main()
        {
            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; quit.Set(); };
            using PosixSignalRegistration sigterm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, context => { context.Cancel = true; quit.Set(); });

            foreach (Type type in typeof(Host).Assembly.GetTypes())
                foreach (MethodInfo method in type.GetMethods(Any))
                    if (method.IsStatic && method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
                        method.Invoke(null, null);

            Program program = new Program();
            Call(program, "Start");

            while (!quit.WaitOne(1000 / Math.Max(1, Application.targetFrameRate)))
            {
                // The engine logs an exception thrown in Update and goes on with the next frame.
                try { Call(program, "Update"); }
                catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
            }

            Application.Quit();
            Call(program, "OnDestroy");
            Environment.Exit(0);
        }

        static void Call(object target, string name)
        {
            target.GetType().GetMethod(name, Any).Invoke(target, null);
        }
    }
}
