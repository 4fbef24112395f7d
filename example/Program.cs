/*
 * Starts the game, then runs each console line until input ends or Host reports a quit.
 */
using System;
using UnityEngine;

Commands.Start();
Console.WriteLine("Ready. Commands: click Type Method [argument], wait seconds, key Name, shoot Name, screen");
string line;
while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
    Commands.Run(line);
