/*
 * Runs script files for the manual console. The user picks a file, its folder is remembered, and
 * the file is read on a thread-pool thread. If the caller allows it and the first line contains
 * the tcl shebang, the rest of the file is evaluated by a new Tcl interpreter that has several
 * public methods of this class registered as Tcl commands. Otherwise every line is passed to the
 * controller's OnEnter, as if it had been typed. The send commands turn text into ClientDataPacket
 * elements, send them through IManualController.SendManualPack and return the replies as text to
 * the script, while output and errors go to the controller's DispachedOut.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using BraleTra.ServiceTypes;
using TclInterop;

namespace NetControlLibrary.ManualConsole
{
    class ScriptExecute
    {
        /// <summary>
        /// Tcl's standard success return code; any other value from EvalScript counts as a failure.
        /// </summary>
        private const int TCL_OK = 0;

        /// <summary>
        /// Created again for each Tcl run and kept in this field so ShowErrorInfo can read
        /// errorInfo from the interpreter that failed.
        /// </summary>
        private TclInterpreter _interpreter;
        private readonly IManualController _manualController;

        public ScriptExecute(IManualController manualController)
        {
            _manualController = manualController;
        }

        /// <summary>
        /// Shows an open dialog that starts in the folder of the last loaded script. A cancelled
        /// dialog returns null or empty and nothing runs. The chosen folder is saved before the
        /// script starts, and criple decides whether Tcl mode is allowed.
        /// </summary>
        public void OpenFile(bool criple)
        {
            var file = AuxControls.UIUtilities.OpenFile( Config.Instance.LastPathLoadedScript, "Open Script File");
            if (String.IsNullOrEmpty(file))
                return;
            Config.Instance.LastPathLoadedScript = Path.GetDirectoryName(file);
            ExecuteAsync(file, criple);
        }

        public void ExecuteAsync(string script, bool criple)
        {
            // Work is queued to the thread pool, so this returns at once and the UI thread is not
            // blocked while commands run and wait for replies.
            ThreadPool.QueueUserWorkItem((a) =>
            {
                try
                {
                    using (var fileStream = new FileStream(script, FileMode.Open, FileAccess.Read))
                    {
                        using (var streamReader = new StreamReader(fileStream))
                        {
                            // The first line is read on its own so it can be checked for the
                            // shebang before the mode is chosen.
                            string line = streamReader.ReadLine();

                            if (line!= null && line.Contains("#!/usr/bin/tcl") && criple!=false)
                            {
                                // The shebang line has already been consumed, so only the lines
                                // after it reach the interpreter.
                                string file = streamReader.ReadToEnd();
                                ExecuteScript(file);
                            }
                            else
                            {
                                // In line mode the first line was already read, so it is sent
                                // before the loop handles the rest.
                                OnEnter(line);
                                while (streamReader.Peek() >= 0)
                                {
                                     line = streamReader.ReadLine();
                                     OnEnter(line);
                                }
                            }
                        }
                    }
 
                }
                catch (Exception exception)
                {
                    // Errors such as a missing or locked file are reported as text, because an
                    // exception left uncaught on a thread-pool thread would end the process.
                    DispachedOut(exception.Message);
                }
            });
        }

        private void ExecuteScript(string script)
        {
            try
            {
                _interpreter = new TclInterpreter();

                // Commands are bound by reflection to public methods looked up by name, so each
                // string passed to GetMethod must match a method name below.
                _interpreter.RegisterTclCommand("send", this, GetType().GetMethod("FunctionSend"));
                _interpreter.RegisterTclCommand("puts", this, GetType().GetMethod("FunctionPuts"));
                _interpreter.RegisterTclCommand("sendBlock", this, GetType().GetMethod("FunctionSendBlock"));
                _interpreter.RegisterTclCommand("sendCommand", this, GetType().GetMethod("FunctionSendCommand"));
                _interpreter.RegisterTclCommand("configWaitReply", this, GetType().GetMethod("ConfigWaitReply"));
                _interpreter.RegisterTclCommand("configSendDisplayEnable", this, GetType().GetMethod("ConfigSendDisplayEnable"));
                _interpreter.RegisterTclCommand("configReceiveDisplayEnable", this, GetType().GetMethod("ConfigReceiveDisplayEnable"));

                // CRLF line endings become LF before evaluation. Going through ASCII bytes
                // replaces any non-ASCII character with '?'.
                int success = _interpreter.EvalScript(Encoding.UTF8.GetString(Encoding.ASCII.GetBytes(script.Replace("\r\n", "\n"))));
                if (success != TCL_OK)
                {
                    DispachedOut("Stops by error");
                    // Prints Tcl's stack trace after the short stop message.
                    ShowErrorInfo(this, EventArgs.Empty);
                }
            }
            catch (Exception err)
            {
                // Catches failures while creating the interpreter, registering commands or
                // evaluating the script.
                DispachedOut("Exception while executing: " + err.Message + "\r\n");
            }
        }
        
        private void ShowErrorInfo(object sender, EventArgs e)
        {
            // "set errorInfo" returns the value of Tcl's errorInfo variable, which holds the trace
            // of the most recent error.
            if (_interpreter.EvalScript("set errorInfo") == TCL_OK)
            {
                string _text = _interpreter.Result;
                _text = _text.Replace("\n", Environment.NewLine);
                DispachedOut(_text);
            }
        }

        /// <summary>
        /// Backs the Tcl command send, and always marks the element as a list.
        /// </summary>
        public string FunctionSend(string param)
        {
            return FunctionSendCommand(param, true);
        }

        public string FunctionSendCommand(string param, bool isList)
        {
             try
            {
                // A new parser is used for each call. Parse gives the command text, and whatever
                // Get returns afterwards becomes the element's userComment.
                CmdStatementIdentifier parser = new CmdStatementIdentifier();

                string cmd = parser.Parse(param);
                cmd += "\r\n";

                ClientDataPacket clientData = new ClientDataPacket
                    {
                        PackId = UUID.Random(),
                        Elements = new List<ClientPackElement>
                            {
                                new ClientPackElement
                                    {
                                        userComment = parser.Get(),
                                        Service = PackElementService.raw,
                                        inputValue = cmd,
                                        isList = isList
                                    }
                            }
                    };

                // Blocks this worker thread until the controller returns the reply packet.
                ClientDataPacket retClientData = _manualController.SendManualPack(clientData);

                // Only the first reply element is read, matching the single element that was sent.
                ClientPackElement cm = retClientData.Elements[0];
                string out_text;
                // The error code decides which reply field is shown: raw output on success,
                // ErrData on a system error, otherwise the comment followed by the trimmed
                // OutValue.
                switch (cm.ErrCode)
                {
                    case PackElementErrCode.none:
                        out_text = cm.OutRaw;
                        break;
                    case PackElementErrCode.system:
                        out_text = cm.ErrData;
                        break;
                    default:
                        out_text = "";
                        if (!String.IsNullOrEmpty(cm.userComment))
                        {
                            out_text += cm.userComment;
                        }
                        out_text += cm.OutValue.Trim();

                        break;
                }



                // Returns a two-item Tcl list made of the code and the text, for example "{none}
                // {abc}"; the doubled braces are literal braces in the format string.
                return string.Format("{{{0}}} {{{1}}}", cm.ErrCode, out_text);
            }
             catch (Exception err)
            {
                return string.Format("{{{0}}} {{{1}}}", "Script", err.Message);
            }
        }

        public void FunctionPuts(string param)
        {
            DispachedOut(param);
        }

        public void ConfigWaitReply(string param)
        {
        }

        public void ConfigSendDisplayEnable(string param)
        {
          
        }

        public void ConfigReceiveDisplayEnable(string param)
        {
          
        }

        public string FunctionSendBlock(string param)
        {
            try
            {
                ClientDataPacket pack = new ClientDataPacket
                {
                    PackId = UUID.Random(),
                    Elements = new List<ClientPackElement>()
                };

                // One packet element is made per non-empty line of the argument, and all of them
                // go out in a single SendManualPack call.
                var paramLines = param.Split('\n');
                foreach (var paramLine in paramLines)
                {
                    if (String.IsNullOrEmpty(paramLine))
                        continue;

                    CmdStatementIdentifier parser = new CmdStatementIdentifier();
                    string cmd = parser.Parse(paramLine);
                    string userComment = parser.Get();
                    // If the line has no comment, the command text itself (before CRLF is added)
                    // labels the reply line.
                    if (String.IsNullOrEmpty(userComment))
                        userComment = cmd;
                    cmd += "\r\n";

                    pack.Elements.Add(new ClientPackElement
                                          {
                                              userComment = userComment,
                                              Service = PackElementService.raw,
                                              inputValue = cmd,
                                              isList = true
                                          }
                        );
                }

                ClientDataPacket retClientData = _manualController.SendManualPack(pack);
                string strLines = "";
                string out_text;
                foreach (var retClient in retClientData.Elements)
                {
                    switch (retClient.ErrCode)
                    {
                        case PackElementErrCode.none:
                            out_text = retClient.OutRaw;
                            break;
                        case PackElementErrCode.system:
                            out_text = retClient.ErrData;
                            break;
                        default:
                            // An empty reply for a non-success, non-system code is shown as "OK".
                            out_text = retClient.OutValue.Trim();
                            if (String.IsNullOrEmpty(out_text))
                                out_text = "OK";
                            break;
                    }
                    // Each reply becomes a line such as "> cmd - OK", so the returned text starts
                    // with a newline.
                    strLines += Environment.NewLine + string.Format("> {0} - {1}", retClient.userComment, out_text);
                }

                return string.Format("{0}", strLines);
            }
            catch (Exception err)
            {
                return string.Format("{{{0}}} {{{1}}}", "Script", err.Message);
            }
        }

        private void DispachedOut(string s)
        {
            _manualController.DispachedOut(s);
        }

        void OnEnter(string param)
        {
            _manualController.OnEnter(param);
        }
    }
}
