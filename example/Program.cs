// The start: plays the phone's part. It starts the app on the device, then reads one command a
// line from standard input and prints the screen after each:
//   tap NAME [X Y] | type NAME TEXT | enter NAME | select NAME INDEX | back | show | quit
// A message box's answer (ok or cancel) is the line after the command that asked it.
using System;
using System.Globalization;
using Phone;

var device = new Device();
device.Start<RalvoRix.App>();
Console.WriteLine(device.Screen());
string line;
while (!device.IsClosed && (line = Console.ReadLine()) != null)
{
    var words = line.Trim().Split(' ', 3);
    try
    {
        switch (words[0])
        {
            case "tap":
                var at = words.Length > 2 ? words[2].Split(' ') : new[] { "0", "0" };
                device.Tap(words[1], double.Parse(at[0], CultureInfo.InvariantCulture), double.Parse(at[1], CultureInfo.InvariantCulture));
                break;
            case "type": device.Type(words[1], words.Length > 2 ? words[2] : ""); break;
            case "enter": device.Enter(words[1]); break;
            case "select": device.Select(words[1], int.Parse(words[2])); break;
            case "back": device.Back(); break;
            case "show": break;
            case "quit": device.Close(); break;
            default: Console.WriteLine("Commands: tap NAME [X Y], type NAME TEXT, enter NAME, select NAME INDEX, back, show, quit"); continue;
        }
    }
    catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
    {
        Console.WriteLine("? " + e.Message);
        continue;
    }
    Console.WriteLine(device.Screen());
}
