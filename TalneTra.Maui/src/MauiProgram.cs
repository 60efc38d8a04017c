/*
 * Builds the MAUI app. It registers App, the shell, the pages and three view models as transient
 * services, so every resolve creates a new instance. The navigation service is registered as one
 * shared instance. Pages and view models get their dependencies by constructor injection from this
 * container.
 */
using TalneTra.Core.Interfaces.Services;
using TalneTra.Core.Interfaces.ViewModels;
using TalneTra.Core.ViewModels;
using TalneTra.Maui.Services;
using TalneTra.Maui.Views.Pages;

namespace TalneTra.Maui;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder.UseMauiApp<App>();

        // Transient: logout and the SMS code page each resolve a fresh shell.
        builder.Services.AddTransient<AppShell>();

        builder.Services.AddTransient<HomePage>();
        builder.Services.AddTransient<AcquistiPage>();
        builder.Services.AddTransient<MyNewsPage>();
        builder.Services.AddTransient<PartenzePage>();
        builder.Services.AddTransient<PmrPage>();
        builder.Services.AddTransient<MyAreaPage>();
        builder.Services.AddTransient<AccediPage>();
        builder.Services.AddTransient<SupportPage>();
        builder.Services.AddTransient<ProfilePage>();

        // View models are registered under their interfaces, so consumers ask for
        // IHomePageViewModel and not the concrete class.
        builder.Services.AddTransient<IHomePageViewModel, HomePageViewModel>();
        builder.Services.AddTransient<INewsViewModel, NewsViewModel>();
        builder.Services.AddTransient<IPartenzeViewModel, PartenzeViewModel>();

        // A single instance is enough because NavigationService keeps no fields and reads
        // Shell.Current on each call.
        builder.Services.AddSingleton<INavigationService, NavigationService>();

        return builder.Build();
    }
}
