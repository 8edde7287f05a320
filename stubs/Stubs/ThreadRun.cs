// Stand-in for the FoxPro COM server "ThreadRun.ThreadRunner" that Westwind.ThreadRunner starts on
// its threads to run program code; FoxPro can't run here. Running code here means writing it, with
// the data handed in, to standard output.
using System;
using System.IO;

namespace ThreadRun
{
    public class ThreadRunner
    {
        public string ErrorMessage { get; set; }

        public bool __ComRun(object data)
        {
            return __ComRunFromString(data, "");
        }

        public bool __ComRun(object data, string prgFile)
        {
            if (!File.Exists(prgFile))
            {
                ErrorMessage = "File not found: " + prgFile;
                return false;
            }
            return __ComRunFromString(data, File.ReadAllText(prgFile));
        }

        public bool __ComRunFromString(object data, string code)
        {
            Console.WriteLine("Running with data " + data + ":" + Environment.NewLine + code);
            return true;
        }
    }
}
