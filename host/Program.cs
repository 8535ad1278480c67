// The start: builds the two scenes and plays the game from commands read on standard input.
using System;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            Session.Boot();
            var session = new Session();
            Console.Write(session.Output);
            string line;
            while (!Engine.Quit && (line = Console.ReadLine()) != null)
            {
                Console.Write(session.Do(line));
            }
        }
    }
}
