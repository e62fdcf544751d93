// The start: boots the game on the stand-in engine, then reads commands, one a line, and prints
// the screen after each.
using System;
using UnityEngine;

Game.Register();
Host.Load("Boot");
Host.Step();
Console.Write(Game.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    string said = Game.Command(line);
    if (said != "")
        Console.WriteLine(said);
    Console.Write(Game.Screen());
}
