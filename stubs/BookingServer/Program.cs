// Runs the booking services stand-in alone: dotnet run --project stubs/BookingServer [-- PORT]
using var server = BookingServer.BookingServer.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
Console.WriteLine($"Booking services stand-in on {server.BaseAddress} (Enter stops it)");
Console.ReadLine();
