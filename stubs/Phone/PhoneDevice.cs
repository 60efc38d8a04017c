// Stand-in for what the device gives MAUI: the named font sizes, and for Essentials
// SecureStorage in memory, a switchable Internet connection, and a dialer, e-mail, maps and
// launcher that only report what they were asked. MAUI 10 keeps the Essentials setters
// internal, so each goes into the class's private default field.
using System.Collections.Concurrent;
using System.Reflection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace Phone;

sealed class PhoneDevice : IFontNamedSizeService, ISecureStorage, IConnectivity, IPhoneDialer, IEmail, IMap, ILauncher
{
    readonly ConcurrentDictionary<string, string> secureStorage = new();
    readonly Action<string> report;
    bool online = true;

    public PhoneDevice(Action<string> report)
    {
        this.report = report;
        DependencyService.RegisterSingleton<IFontNamedSizeService>(this);
        Install(typeof(SecureStorage), "defaultImplementation");
        Install(typeof(Connectivity), "currentImplementation");
        Install(typeof(Microsoft.Maui.ApplicationModel.Communication.PhoneDialer), "defaultImplementation");
        Install(typeof(Email), "defaultImplementation");
        Install(typeof(Map), "defaultImplementation");
        Install(typeof(Launcher), "defaultImplementation");
    }

    void Install(Type essentials, string field) =>
        essentials.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, this);

    /// <summary>
    /// Fixed sizes that ignore the target element type and useOldSizes, where the platform service
    /// gives sizes that depend on the platform.
    /// </summary>
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10,
        NamedSize.Small or NamedSize.Caption => 12,
        NamedSize.Medium => 17,
        NamedSize.Large => 22,
        NamedSize.Title => 24,
        NamedSize.Subtitle => 16,
        _ => 14
    };

    /// <summary>The values the app has stored, as the tests read them.</summary>
    public IReadOnlyDictionary<string, string> Stored => secureStorage;

    public bool Online
    {
        get => online;
        set
        {
            online = value;
            ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs(NetworkAccess, ConnectionProfiles));
        }
    }

    public Task<string> GetAsync(string key) => Task.FromResult(secureStorage.TryGetValue(key, out var value) ? value : null);

    public Task SetAsync(string key, string value)
    {
        secureStorage[key] = value;
        return Task.CompletedTask;
    }

    public bool Remove(string key) => secureStorage.TryRemove(key, out _);

    public void RemoveAll() => secureStorage.Clear();

    public IEnumerable<ConnectionProfile> ConnectionProfiles => online ? [ConnectionProfile.WiFi] : [];

    public NetworkAccess NetworkAccess => online ? NetworkAccess.Internet : NetworkAccess.None;

    public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

    public bool IsSupported => true;

    /// <summary>
    /// Only reports the number; no dialer opens.
    /// </summary>
    public void Open(string number) => report($"[Telefono] chiamata a {number}");

    public bool IsComposeSupported => true;

    public Task ComposeAsync(EmailMessage message)
    {
        report($"[E-mail] a {string.Join(", ", message.To)}: {message.Subject}");
        return Task.CompletedTask;
    }

    public Task OpenAsync(double latitude, double longitude, MapLaunchOptions options)
    {
        report($"[Mappa] {options?.Name} ({latitude.ToString(System.Globalization.CultureInfo.InvariantCulture)}, {longitude.ToString(System.Globalization.CultureInfo.InvariantCulture)})");
        return Task.CompletedTask;
    }

    public Task OpenAsync(Placemark placemark, MapLaunchOptions options) => OpenAsync(placemark.Location.Latitude, placemark.Location.Longitude, options);

    public async Task<bool> TryOpenAsync(double latitude, double longitude, MapLaunchOptions options)
    {
        await OpenAsync(latitude, longitude, options);
        return true;
    }

    public Task<bool> TryOpenAsync(Placemark placemark, MapLaunchOptions options) => TryOpenAsync(placemark.Location.Latitude, placemark.Location.Longitude, options);

    /// <summary>
    /// Gives true for any URI, where the real launcher asks the system whether an app can handle
    /// it.
    /// </summary>
    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);

    public Task<bool> OpenAsync(Uri uri)
    {
        report($"[Browser] {uri}");
        return Task.FromResult(true);
    }

    public Task<bool> OpenAsync(OpenFileRequest request)
    {
        report($"[File] {request.File?.FullPath}");
        return Task.FromResult(true);
    }

    public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);
}
