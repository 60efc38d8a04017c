using TalneTra.Core.Helper;

namespace TalneTra.Maui;

public partial class App : Application
{
    public App()
    {
        InitializeComponent();
        // CryptoHelper's secret is drawn at random on the device's first start and kept in its secure storage.
        CryptoHelper.SYMMETRICKEY = SecureStorage.GetAsync("chiaveSimmetrica").Result;
        if (string.IsNullOrEmpty(CryptoHelper.SYMMETRICKEY))
        {
            CryptoHelper.SYMMETRICKEY = Convert.ToBase64String(CryptoHelper.CreateSalt(32));
            SecureStorage.SetAsync("chiaveSimmetrica", CryptoHelper.SYMMETRICKEY).Wait();
        }
    }

    /// <summary>
    /// The shell comes from the services, as after the SMS code and after Logout.
    /// </summary>
    protected override Window CreateWindow(IActivationState activationState)
    {
        return new Window(activationState.Context.Services.GetRequiredService<AppShell>());
    }
}
