// Stand-in for the Lync (Office Communicator) program that the Lync exe starts: it records each start, so the start can be seen.
using System;
using System.IO;

namespace LyncApp
{
    /// <summary>
    /// Appends one line per start (time and arguments) to started.log beside the program and
    /// prints it, then ends.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string line = DateTime.Now.ToString("o") + " Lync started " + string.Join(" ", args);
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "started.log"), line + Environment.NewLine);
            Console.WriteLine(line);
        }
    }
}
