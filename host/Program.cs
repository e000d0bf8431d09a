using System;

public static class Program
{
    public static void Main()
    {
        Host.Load();
        Console.WriteLine("Game loaded. Commands: " + Host.Commands);
        string line;
        while ((line = Console.ReadLine()) != null && Host.Execute(line))
        {
        }
        Host.Quit();
    }
}
