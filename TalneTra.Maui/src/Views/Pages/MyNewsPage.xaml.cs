/*
 * Loads Italian news each time the page appears, showing the shell's activity indicator during the
 * fetch, then hands the list to the view model and binds it. A failed fetch (null) or an empty
 * list shows an alert instead and leaves the binding untouched. Picking an item opens its details
 * page.
 */
using TalneTra.Core.Helper;
using TalneTra.Core.Interfaces.Services;
using TalneTra.Core.Interfaces.ViewModels;
using TalneTra.Core.Models;

namespace TalneTra.Maui.Views.Pages;

public partial class MyNewsPage : BaseRootContentPage
{
    ActivityIndicator indicator;
    private readonly INewsViewModel _viewmodel;
    public LocalizationResourceManager LocalizationResourceManager => LocalizationResourceManager.Instance;
    public MyNewsPage(INewsViewModel viewmodel, INavigationService navigationService) : base(navigationService)
    {
        InitializeComponent();
        // The shell must be an AppShell holding an element named loaderDallevia, or the indicator
        // stays unset.
        AppShell app = (AppShell)Shell.Current;
        // Aggiornare variabile indicator
        indicator = app.FindByName<ActivityIndicator>("loaderDallevia");
        _viewmodel = viewmodel;

    }

    public async Task<List<NewsItem>> GetNews()
    {
        try
        {
            return await BookingHelper.GetNews("it");
        }
        catch (Exception)
        {
            // Returning null marks failure apart from an empty list; OnAppearing shows the error alert.
            return null;
        }
    }
    /// <summary>
    /// Runs on every appearance, so the news is fetched again after returning from a details page.
    /// </summary>
    protected async override void OnAppearing()
    {
        base.OnAppearing();

        indicator.IsRunning = true;
        indicator.IsVisible = true;
        List<TalneTra.Core.Models.NewsItem> newsItem = await GetNews();
        indicator.IsRunning = false;
        indicator.IsVisible = false;


        if (newsItem == null)
        {
            await DisplayAlert(LocalizationResourceManager["Errore"].ToString(), LocalizationResourceManager["ErroreImprevisto"].ToString(), "ok");
            return;
        }
        if (newsItem.Count == 0)
        {
            await DisplayAlert("Info", LocalizationResourceManager["NessunaNews"].ToString(), "ok");
            return;
        }

        _viewmodel.listaNews = newsItem;
        // Binding is set only after the list is assigned, so bindings read the filled list.
        BindingContext = _viewmodel;
    }
    private void CollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (e.CurrentSelection != null)
        {
            if (e.CurrentSelection.Count > 0)
            {
                var sel = (NewsItem)e.CurrentSelection[0];
                // Clearing the selection re-raises this handler with an empty selection, which the
                // count check skips, and lets the same item be tapped again.
                newsCollectionView.SelectedItem = null;
                Application.Current.MainPage.Navigation.PushAsync(new NewsDeatails(sel));
            }
        }
    }
}
