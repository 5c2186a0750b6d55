// The program: starts at the title scene and runs one typed command a line from standard input.
using System;

public static class Program
{
    public static void Main()
    {
        Host.Start(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null && Host.Execute(line))
        {
        }
    }
}
