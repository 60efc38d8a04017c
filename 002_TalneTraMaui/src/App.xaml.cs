namespace TalneTra.Maui;

public partial class App : Application
{
    public App()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The shell comes from the services, as after the SMS code and after Logout.
    /// </summary>
    protected override Window CreateWindow(IActivationState activationState)
    {
        return new Window(activationState.Context.Services.GetRequiredService<AppShell>());
    }
}
