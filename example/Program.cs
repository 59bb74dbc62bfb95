// The start: one command a line on standard input (see the README).
using System;

Host.Boot();
string line;
while ((line = Console.ReadLine()) != null)
	Host.Command(line);
