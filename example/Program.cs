using System;
using UnityEngine;

// The start: builds the level and plays it, the stick held to the right.
public static class Program
{
    public static void Main()
    {
        var level = new Level();
        var manager = level.Manager;
        Input.SetAxis("Horizontal", 1);
        for (int frame = 1; frame <= 300; frame++)
        {
            Engine.Frame();
            if (frame % 50 == 0)
            {
                Console.WriteLine($"{frame / 50} s: player {level.Onko.transform.position}, coins {manager.Coins}, weight {manager.Weight}, item \"{manager.ItemName_UI.text}\", {manager.Timer_Time_UI.text}, gate at {level.Gate.transform.position.y:F2}");
            }
        }
    }
}
