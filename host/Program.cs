// The start: does Unity's part for the game. It builds the scenes, runs the frames and reads the player's commands (see README).
using System;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		Host.Start(args);
		Console.Write(View.Show());
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			foreach (string command in line.Split(';'))
			{
				string output = Host.Run(command.Trim());
				if (output != null)
				{
					Console.WriteLine(output);
				}
			}
			if (!Application.quitRequested)
			{
				Console.Write(View.Show());
			}
		}
		return 0;
	}
}
