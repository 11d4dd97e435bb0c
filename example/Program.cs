// The example host: reads commands from standard input, or from the file named as the argument.
using System;
using System.IO;

var host = new Host();
using var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
host.Run(input);
