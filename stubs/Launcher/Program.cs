// Launcher stand-in: the purchase launcher that the game starts when its trial has ended. No
// purchase or registration can be made here, so it always refuses.
using System;

static class Program
{
    static int Main()
    {
        Console.WriteLine("Launcher: the trial has ended. No purchase can be made here.");
        return 1;
    }
}
