// The app's start on this machine: the phone stand-in, read from the console.
using var phone = Phone.Phone.Start();
Console.WriteLine(phone.Execute("show"));
Console.WriteLine($"Comandi: {Phone.Phone.Commands}");
string command;
while ((command = Console.ReadLine()) != null && command.Trim() != "quit")
{
    try
    {
        Console.WriteLine(phone.Execute(command));
    }
    catch (Exception e)
    {
        Console.WriteLine(e.Message);
    }
}
