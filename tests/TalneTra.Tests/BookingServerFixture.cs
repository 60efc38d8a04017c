using TalneTra.Core.Helper;

namespace TalneTra.Tests;

/// <summary>
/// One booking services stand-in for the BookingHelper tests. The app's tests start their own
/// with the phone, so all share one collection and never run at once.
/// </summary>
public sealed class BookingServerFixture : IDisposable
{
    public BookingServer.BookingServer Server { get; } = BookingServer.BookingServer.Start();

    public void PointBookingHelperHere()
    {
        BookingHelper.hostBooking = Server.BaseAddress;
        BookingHelper.hostSito = Server.BaseAddress;
    }

    public void Dispose() => Server.Dispose();
}

[CollectionDefinition("booking")]
public class BookingCollection : ICollectionFixture<BookingServerFixture>
{
}
