using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using Westwind.Utilities;




namespace Westwind
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ThreadRunner
    {
        #region Properties

        /// <summary>
        /// Error message if Run fails
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// ProgId of the server that we instantiate and run on.
        /// </summary>
        public string ServerProgId { get; set; }

        /// <summary>
        /// Name of method we create and call on the sever to run our program
        /// file code.
        /// </summary>
        public string ServerRunMethod { get; set; }

        /// <summary>
        /// Name of the server method called when the code is passed as a string.
        /// </summary>
        public string ServerRunFromStringMethod { get; set; }

        /// <summary>
        /// Collection of all active threads that are currently running
        /// </summary>
        public Dictionary<int,Thread> ActiveThreads {get; set; }

        #endregion

        public ThreadRunner()
        {
            // These defaults apply whenever a caller passes a null or empty progId or method name.
            ServerProgId = "ThreadRun.ThreadRunner";
            ServerRunMethod = "__ComRun";
            ServerRunFromStringMethod = "__ComRunFromString";
            ActiveThreads = new Dictionary<int,Thread>(); 
        }


        /// <summary>
        /// Runs a Cs/VbScript in a thread using default Progids.
        /// </summary>
        public int RunPrgOnThread(string prgFile, object eventObject, string progId = null, string methodToRun = null )  
        {
            ThreadParam param = new ThreadParam();
            param.Data = eventObject;
            param.PrgFile = prgFile;
            param.ProgId = progId;
            if (string.IsNullOrEmpty(param.ProgId))
                param.ProgId = this.ServerProgId;

            param.MethodToRun = methodToRun;
            if (string.IsNullOrEmpty(param.MethodToRun))
                param.MethodToRun = this.ServerRunMethod;

            ParameterizedThreadStart ts = new ParameterizedThreadStart(this.Run);

            Thread thread = new Thread(ts);
            // The apartment state has to be set before Start, because SetApartmentState throws
            // once the thread is running. The COM server is created on this thread, so it lives in
            // this STA.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(param);

            // The managed thread id is the key that AbortThread expects. It is returned to the
            // caller for that purpose.
            ActiveThreads.Add(thread.ManagedThreadId, thread);
            return  thread.ManagedThreadId;
        }


        /// <summary>
        /// Runs a .NET Interop method call in a thread using default progids.
        /// </summary>
        public int RunThreadFromString(string code, object eventObject, string progId, string methodToRun)
        {
            ThreadParam param = new ThreadParam();
            param.Data = eventObject;
            // The code string travels in PrgFile, and Run passes it as the second argument.
            param.PrgFile = code;
            param.ProgId = progId;
            if (string.IsNullOrEmpty(param.ProgId))
                param.ProgId = this.ServerProgId;

            param.MethodToRun = methodToRun;
            if (string.IsNullOrEmpty(param.MethodToRun))
                param.MethodToRun = this.ServerRunFromStringMethod;

            ParameterizedThreadStart ts = new ParameterizedThreadStart(this.Run);

            Thread thread = new Thread(ts);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(param);

            ActiveThreads.Add(thread.ManagedThreadId, thread);
            return thread.ManagedThreadId;
        }

        public bool AbortThread(int threadId)
        {
            Thread thread;
            // An unknown id leaves thread null, and the method returns false.
            this.ActiveThreads.TryGetValue(threadId, out thread);
            if (thread != null)
            {
                thread.Abort();
                this.ActiveThreads.Remove(threadId);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks for threads marked as finished and removes
        /// them from the Active threads list.
        /// 
        /// Should be called periodically.
        /// </summary>
        public void CleanupThreads()
        {
            List<int> threadIdsToRemove = new List<int>();
            foreach (KeyValuePair<int, Thread> item in this.ActiveThreads)
            {
                Thread thread = item.Value;
                if (thread != null)
                {
                    // ThreadState is a flags enum, so a thread counts as finished once its
                    // Stopped flag is set. A thread that waits, sleeps or blocks is still at work.
                    if ((thread.ThreadState & System.Threading.ThreadState.Stopped) != 0)
                    {
                        try
                        {
                            // Aborting a thread that has already stopped is harmless. Any
                            // exception thrown here is swallowed so that cleanup can continue.
                            thread.Abort();
                        }
                        catch { ;}
                        thread = null;
                        threadIdsToRemove.Add(item.Key);
                    }
                }
                else
                    threadIdsToRemove.Add(item.Key);
            }

            // remove separately - remove inside enum otherwise throws
            foreach (int threadid in threadIdsToRemove)
            {
                try
                {
                    this.ActiveThreads.Remove(threadid);
                }
                catch { ;}
            }

        }

        /// <summary>
        /// Internal method called from Threaded process that runs the
        /// .NET component. Do not call directly.
        /// </summary>
        internal void Run(object data)
        {
            ThreadParam par = data as ThreadParam;

            object server = null;

            bool result = false;
            try
            {
                server = ReflectionUtils.CreateComInstance(par.ProgId);

                // An empty PrgFile calls the server method with Data alone. Otherwise PrgFile is
                // passed as a second argument.
                if (string.IsNullOrEmpty(par.PrgFile))
                    result = (bool) ReflectionUtils.CallMethodCom(server,par.MethodToRun, par.Data);
                else
                    result = (bool) ReflectionUtils.CallMethodCom(server, par.MethodToRun, par.Data, par.PrgFile);
            }
            catch (Exception ex)
            {
                // Calls made through reflection arrive wrapped, and GetBaseException returns the
                // innermost exception's message. ErrorMessage is shared by every thread, so the
                // last thread to fail or return false overwrites it.
                this.ErrorMessage = ex.GetBaseException().Message;
                par.Result = false;

                // cleanup COM object - all other objects via GC
                if (server != null)
                    Marshal.ReleaseComObject(server);
                
                return;
            }
            
            // *** if client disconnects we're gone - this catches and 
            // *** updates Error Message so we can at least retrieve it last
            if (!result)
                this.ErrorMessage = ReflectionUtils.GetPropertyCom(server, "ErrorMessage") as string;

            // cleanup COM object - all other objects via GC
            Marshal.ReleaseComObject(server);            

            par.Result = result;
        }

    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ThreadParam
    {
        /// <summary>
        /// Any custom data you want passed in
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// A prg file that contains code
        /// </summary>
        public string PrgFile { get; set; }

        /// <summary>
        /// ProgId to instantiate
        /// </summary>
        public string ProgId { get; set; }

        /// <summary>
        /// The method to call on the server to run the PrgFile
        /// </summary>
        public string MethodToRun { get; set; }

        /// <summary>
        /// Return value of the server on execution
        /// </summary>
        public bool Result { get; set; }
    }
}
