/*
 * Home screen that fills the view model's Cards with three localized cards and binds to it. A
 * selected card is routed by its id to the navigation service, but only when the connection check
 * succeeds. Other tap handlers start a phone call or push pages onto the main page's navigation
 * stack.
 */
using TalneTra.Core.Interfaces.Services;
using TalneTra.Core.Interfaces.ViewModels;
using TalneTra.Core.Models;
using TalneTra.Maui.Helper;
using TalneTra.Maui.Services;
using Camera.MAUI;

namespace TalneTra.Maui.Views.Pages;
public partial class HomePage : BaseRootContentPage
{
    ActivityIndicator indicator;
    private string phoneNumber;
    public LocalizationResourceManager LocalizationResourceManager
      => LocalizationResourceManager.Instance;
    public HomePage(IHomePageViewModel viewModel, INavigationService navigationService) : base(navigationService)
    {
        // Cards gets a new list on every construction, before BindingContext is set, so the bound
        // view shows exactly these three cards.
        viewModel.Cards = new List<Core.Models.Card>();

        viewModel.Cards.Add(new Core.Models.Card { id = 1, Title = "E-Ticket", Text = LocalizationResourceManager["TestoHomeETicket"].ToString(), Image = "acquisti_app.png", ViewCard ="sito" });
        viewModel.Cards.Add(new Core.Models.Card { id = 2, Title = "News", Text = LocalizationResourceManager["TestoHomeNews"].ToString(), Image = "news_app.png", ViewCard = "MyNewsPage" });
        viewModel.Cards.Add(new Core.Models.Card { id = 3, Title = LocalizationResourceManager["Partenze"].ToString(), Text = LocalizationResourceManager["TestoHomePartenze"].ToString(), Image = "partenze_app_1.png", ViewCard = "PartenzePage" });


        BindingContext = viewModel;
        InitializeComponent();
        // The cast throws InvalidCastException if the current shell is not an AppShell.
        AppShell master = (AppShell)Shell.Current;

        // The indicator lives in the shell, not in this page's XAML, so it is looked up by name
        // and is null if no element is named "loaderDallevia".
        indicator = master.FindByName<ActivityIndicator>("loaderDallevia");

    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
    }
    private async void CollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (e.CurrentSelection != null && e.CurrentSelection.Count > 0)
        {
            if (await ConnectionHelper.CheckConnection())
            {
                homeCollView.SelectedItems?.Clear();
                // Card id picks the destination: 1 goes to Sito, 2 to News and 3 to Partenze. Any
                // other id does nothing. A selected item that is not a Card makes the cast null
                // and the .id access throws.
                switch ((e.CurrentSelection[0] as TalneTra.Core.Models.Card).id)
                {
                    case 1:
                        
                        navigationService.GoTo(PageType.Sito);
                        break;
                    case 2:
                        navigationService.GoTo(PageType.News);
                        break;
                    case 3:
                        navigationService.GoTo(PageType.Partenze);
                        break;
                }
            }
            // This runs even when there is no connection, so the card never stays selected. The
            // resulting SelectionChanged with an empty selection is ignored by the Count check
            // above.
            homeCollView.SelectedItem = null;
        }
    }
    private void Button_Clicked(object sender, EventArgs e)
    {
        DisplayAlert("Alert", "No Item Selected", "ok");
    }
    public async void SelectedCard(object sender, SelectionChangedEventArgs e)
    {
        if (e.CurrentSelection != null)
        {
            // FirstOrDefault gives null for an empty selection, so the pushed page then has a null
            // binding context.
            var card = e.CurrentSelection.FirstOrDefault() as Core.Models.Card;

            Page p = new Page();
            p.BindingContext = card;
            await Navigation.PushAsync(p);
        }
        else
        {
            await DisplayAlert("Alert", "No Item Selected", "ok");
        }
    }
    private void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        // The number is stored in the field and then handed to the call helper.
        phoneNumber = "+39 000.00000000";

        MauiEssentialsServices.CallNumberPhone(phoneNumber);
    }

    private void TapGestureRecognizer_TappedImgFlotta(object sender, TappedEventArgs e)
    {
        // This pushes onto the app's main page navigation stack rather than this page's, and the
        // push is not awaited.
        Application.Current.MainPage.Navigation.PushAsync(new FlottaPage());        
    }
    private void TapGestureRecognizer_TappedDocumentation(object sender, TappedEventArgs e)
    {
        Application.Current.MainPage.Navigation.PushAsync(new DocumentationPage());
    }
}
