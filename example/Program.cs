// The start: builds the scene, then runs each line of standard input and prints the status line.
using System;
using UnityEngine;

var host = new Host();
for (string line; (line = Console.ReadLine()) != null;)
{
    var status = host.Run(line);
    if (!Application.isPlaying)
    {
        Console.WriteLine("quit");
        return;
    }
    if (status != null)
        Console.WriteLine(status);
}
