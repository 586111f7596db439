using System;
using UnityEngine;

namespace GarlavioStart
{
    /// <summary>
    /// Starts the game scene (or, with "samples", the framework's samples scene), then reads one
    /// command a line and prints the screen after each.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "samples") SamplesScene.Build();
            else GameScene.Build();
            EngineHost.Run(Host.SettleSeconds);
            Console.Write(Host.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line.Trim());
                if (!Host.Execute(line)) return;
                Console.Write(Host.Screen());
            }
            Host.Execute("quit");
        }
    }
}
