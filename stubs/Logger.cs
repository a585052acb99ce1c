// Stand-in for the WComp container's Logger: writes each message, with its level, to standard error.
using System;

namespace WComp.Util
{
    public static class Logger
    {
        public static void Info(string message)
        {
            Console.Error.WriteLine("INFO " + message);
        }

        public static void Warn(string message)
        {
            Console.Error.WriteLine("WARN " + message);
        }

        public static void Error(string message)
        {
            Console.Error.WriteLine("ERROR " + message);
        }
    }
}
