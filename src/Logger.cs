using System;

namespace UIDev.Logger
{
    public class Logger
    {
        // Writes ex to the server's error output.
        public void LogError(Exception ex)
        {
            Console.Error.WriteLine(ex);
        }
    }
}
