/*
 * Extension commands for the simulated phone. Each finds a screen line by its text, builds a
 * command such as "tap 12" and passes it to Execute, which returns the new screen text.
 * OpenSection, SignIn and LinkSubscription chain these into the menu, sign-in and SMS-link flows
 * the tests reuse.
 */
namespace TalneTra.Tests;

/// <summary>
/// The commands of the phone stand-in, aimed at a screen line by its text.
/// </summary>
static class PhoneSteps
{
    public static int LineOf(this Phone.Phone phone, string text, int after = 0)
    {
        int line = phone.Line(text, after);
        Assert.True(line > 0, $"'{text}' is not on the screen");
        return line;
    }

    public static string Tap(this Phone.Phone phone, string text) => phone.Execute($"tap {phone.LineOf(text)}");

    /// <summary>Taps the first line holding the text below the line holding the anchor.</summary>
    public static string TapBelow(this Phone.Phone phone, string anchor, string text) => phone.Execute($"tap {phone.LineOf(text, phone.LineOf(anchor))}");

    public static string Type(this Phone.Phone phone, string entry, string value) => phone.Execute($"type {phone.LineOf(entry)} {value}");

    public static string Select(this Phone.Phone phone, string list, int item) => phone.Execute($"select {phone.LineOf(list)} {item}");

    /// <summary>
    /// Every section opens from the flyout, so the menu icon is tapped first.
    /// </summary>
    public static string OpenSection(this Phone.Phone phone, string title)
    {
        phone.Tap("[menu.png]");
        return phone.Tap($"[{title}]");
    }

    /// <summary>
    /// Enters the number, turns on the consent switch and confirms. That reaches the SMS page when
    /// the number belongs to a subscriber.
    /// </summary>
    public static string SignIn(this Phone.Phone phone, string cellulare = "3331234567")
    {
        phone.OpenSection("My Area");
        phone.Type("[Entry Cellulare", cellulare);
        phone.Execute($"toggle {phone.LineOf("[Switch")}");
        return phone.Tap("[Button OK]");
    }

    /// <summary>
    /// Requires that the sign-in succeeded. The SMS code comes from the booking server's last sent
    /// code.
    /// </summary>
    public static string LinkSubscription(this Phone.Phone phone)
    {
        phone.SignIn();
        phone.Tap("[Button Richiedi SMS]");
        phone.Type("[Entry Codice", phone.Booking.LastSmsCode);
        return phone.Tap("[Button Invia]");
    }
}
