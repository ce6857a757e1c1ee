// Stands in for the launcher's updater, UpdateScam.exe, which the launcher starts from its working folder.
using System;

namespace UpdateScam
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("UpdateScam: this stands in for the launcher's updater. Press Enter to end.");
            Console.ReadLine();
        }
    }
}
