// Stand-in for the Tcl binding TclInterop: a Tcl interpreter of the native Tcl 8.6 library
// (tcl86t.dll on Windows; Debian's libtcl8.6 under Mono, see TclInterop.dll.config). Scripts run
// in it as written; a registered command calls its .NET method with the command's arguments,
// converted to the method's parameter types, and its return value becomes the command's result.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace TclInterop
{
    public class TclInterpreter
    {
        private const string TclLibrary = "tcl86t";
        private const int TclOk = 0;
        private const int TclError = 1;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int ObjCmdProc(IntPtr clientData, IntPtr interp, int objc, IntPtr objv);

        [DllImport(TclLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern void Tcl_FindExecutable(string argv0);

        [DllImport(TclLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Tcl_CreateInterp();

        [DllImport(TclLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern int Tcl_Init(IntPtr interp);

        [DllImport(TclLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern int Tcl_EvalEx(IntPtr interp, byte[] script, int numBytes, int flags);

        [DllImport(TclLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Tcl_GetStringResult(IntPtr interp);

        [DllImport(TclLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Tcl_CreateObjCommand(IntPtr interp, byte[] name, ObjCmdProc proc, IntPtr clientData, IntPtr deleteProc);

        [DllImport(TclLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Tcl_GetStringFromObj(IntPtr obj, out int length);

        [DllImport(TclLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Tcl_NewStringObj(byte[] bytes, int length);

        [DllImport(TclLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern void Tcl_SetObjResult(IntPtr interp, IntPtr obj);

        [DllImport(TclLibrary, CallingConvention = CallingConvention.Cdecl)]
        private static extern int Tcl_GetBoolean(IntPtr interp, byte[] text, out int value);

        private readonly IntPtr _interp;
        // The callbacks handed to Tcl, kept alive as long as the interpreter.
        private readonly List<ObjCmdProc> _commands = new List<ObjCmdProc>();

        public TclInterpreter()
        {
            Tcl_FindExecutable(null);
            _interp = Tcl_CreateInterp();
            Tcl_Init(_interp);
        }

        // The result of the last script or command.
        public string Result
        {
            get { return FromUtf8(Tcl_GetStringResult(_interp), -1); }
        }

        // Runs a script; 0 (TCL_OK) when it succeeded, else Result holds the error.
        public int EvalScript(string script)
        {
            var bytes = Encoding.UTF8.GetBytes(script);
            return Tcl_EvalEx(_interp, bytes, bytes.Length, 0);
        }

        public void RegisterTclCommand(string name, object target, MethodInfo method)
        {
            if (method == null)
                throw new ArgumentNullException("method", "No method is given for the Tcl command " + name + ".");
            ObjCmdProc proc = (clientData, interp, objc, objv) => Call(target, method, objc, objv);
            _commands.Add(proc);
            Tcl_CreateObjCommand(_interp, ToUtf8(name), proc, IntPtr.Zero, IntPtr.Zero);
        }

        private int Call(object target, MethodInfo method, int objc, IntPtr objv)
        {
            try
            {
                var parameters = method.GetParameters();
                if (objc - 1 != parameters.Length)
                    return Fail("wrong # args: " + method.Name + " takes " + parameters.Length);
                var args = new object[parameters.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    int length;
                    var text = FromUtf8(Tcl_GetStringFromObj(Marshal.ReadIntPtr(objv, (i + 1) * IntPtr.Size), out length), length);
                    args[i] = Convert(text, parameters[i].ParameterType);
                }
                var result = method.Invoke(target, args);
                SetResult(result == null ? string.Empty : System.Convert.ToString(result, CultureInfo.InvariantCulture));
                return TclOk;
            }
            catch (TargetInvocationException e)
            {
                return Fail(e.InnerException.Message);
            }
            catch (Exception e)
            {
                return Fail(e.Message);
            }
        }

        private object Convert(string text, Type type)
        {
            if (type != typeof(bool))
                return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            int value;
            if (Tcl_GetBoolean(_interp, ToUtf8(text), out value) != TclOk)
                throw new FormatException(Result);
            return value != 0;
        }

        private int Fail(string message)
        {
            SetResult(message);
            return TclError;
        }

        private void SetResult(string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            Tcl_SetObjResult(_interp, Tcl_NewStringObj(bytes, bytes.Length));
        }

        private static byte[] ToUtf8(string text)
        {
            return Encoding.UTF8.GetBytes(text + "\0");
        }

        private static string FromUtf8(IntPtr text, int length)
        {
            if (text == IntPtr.Zero)
                return string.Empty;
            if (length < 0)
                for (length = 0; Marshal.ReadByte(text, length) != 0; length++) { }
            var bytes = new byte[length];
            Marshal.Copy(text, bytes, 0, length);
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
