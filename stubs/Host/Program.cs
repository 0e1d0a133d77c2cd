// The phone stand-in's console: starts the app, prints the top page, and takes commands on standard
// input: tap N, type TEXT (type alone empties the search bar), back, quit.
using System;
using LifeHacks.Host;

using var phone = new Phone(Console.Out);
try
{
    phone.Start();
    string line;
    while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        phone.Do(line);
    return 0;
}
catch (Exception e)
{
    Console.Error.WriteLine("The app closed: " + e.Message);
    return 1;
}
