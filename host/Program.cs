using System;

/// <summary>
/// The start: runs the program and reads commands from standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Host.Execute(line))
            {
                return;
            }
        }
        UnityEngine.Engine.SendToAll("OnApplicationQuit");
    }
}
