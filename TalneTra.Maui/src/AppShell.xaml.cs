using System.Text.Json;
using TalneTra.Core.Models;
using TalneTra.Maui.Helper;
using TalneTra.Maui.Services;
using TalneTra.Maui.Views.Pages;
using SimpleToolkit.Core;

namespace TalneTra.Maui;

public partial class AppShell : SimpleToolkit.SimpleShell.SimpleShell
{
	const string FlyoutAnimationKey = "FlyoutAnimation";
	const float FlyoutBackdropOpacity = 0.2f;

	Thickness safeArea;

    public LocalizationResourceManager LocalizationResourceManager =>
    LocalizationResourceManager.Instance;

    /// <summary>
    /// The flyout widens by the left safe-area inset, so a 24 inset gives 285 + 24 = 309.
    /// </summary>
    private double flyoutWidth => 285 + safeArea.Left;

    public AppShell()
	{
		InitializeComponent();

		// Set the safe area when the app first opens for a potential speed improvement
		Loaded += AppShellLoaded;

		// Hide flyout without animating it in the app startup
		HideFlyout();

        // The culture is set before any localized text is read below.
        LocalizationResourceManager.Instance.SetCulture(new System.Globalization.CultureInfo("it-IT"));

		var abbonamentoAssociato = SecureStorage.GetAsync("abbonamentoAssociato").Result;
		// Only the exact value "SI" counts as a linked subscription.
		if (!string.IsNullOrEmpty(abbonamentoAssociato) && abbonamentoAssociato == "SI")
		{
			var abbonatoItem = JsonSerializer.Deserialize<AbbonatoItem>(SecureStorage.GetAsync("abbonatoItem").Result);
			grigliaProfilo.IsVisible = true;
			lblNomeProfilo.Text = abbonatoItem.Nome + " " + abbonatoItem.Cognome;

			shellContentMyArea.ContentTemplate = new DataTemplate(typeof(MyAreaPage));
			bntLogout.IsVisible = true;
		}
		else
		{
			// Without a linked subscription, clear any leftover subscriber data so nothing stale
			// is shown.
			SecureStorage.Remove("abbonatoItem");
			grigliaProfilo.IsVisible = false;
			lblNomeProfilo.Text = "";
			shellContentMyArea.ContentTemplate = new DataTemplate(typeof(AccediPage));
			bntLogout.IsVisible = false;
		}
	}

	static void AppShellLoaded(object sender, EventArgs e)
	{
		// After retrieving the safe area insets, update the app shell layout and flyout width

		var shell = sender as AppShell;

		// This runs on every inset change, not just once, so padding and width follow rotation.
		shell.Window.SubscribeToSafeAreaChanges(safeArea =>
		{
			shell.safeArea = safeArea;
			shell.rootPageContainer.Padding = new Thickness(0, safeArea.Top, 0, 0);
			shell.navBar.Padding = new Thickness(safeArea.Left, 0, safeArea.Right, 0);
			shell.flyoutContent.Padding = new Thickness(safeArea.Left, safeArea.Top, 0, safeArea.Bottom);

			shell.UpdateFlyoutWidth();
		});
	}

	void ShowFlyout(bool animated = false)
	{
		// The backdrop catches taps only while the flyout is open, so a tap outside it can close
		// it.
		flyoutBackdrop.InputTransparent = false;

		// Animate the flyout when opened
		if (animated)
		{
			// Abort any running open or close first, so the two animations never fight over
			// TranslationX.
			flyout.AbortAnimation(FlyoutAnimationKey);
			var animation = new Animation(v =>
			{
				// v runs from 1 to 0, sliding the flyout in from -flyoutWidth to 0 while the
				// backdrop alpha rises from 0 to 0.2.
				flyout.TranslationX = -flyoutWidth * v;
				flyoutBackdrop.Fill = Colors.Black.WithAlpha((float)((1 - v) * FlyoutBackdropOpacity));
			}, 1, 0);
			animation.Commit(flyout, FlyoutAnimationKey, length: 250, easing: Easing.CubicOut, finished: (v, b) =>
			{
				flyout.TranslationX = 0;
				flyoutBackdrop.Fill = Colors.Black.WithAlpha(FlyoutBackdropOpacity);
			});
		}
		// Otherwise, just display the flyout at the starting position
		else
		{
			flyout.TranslationX = 0;
			flyoutBackdrop.Fill = Colors.Black.WithAlpha(FlyoutBackdropOpacity);
		}
	}

	void HideFlyout(bool animated = false)
	{
		// Once closing starts, taps pass through to the page underneath.
		flyoutBackdrop.InputTransparent = true;

		// Animate the flyout when closed
		if (animated)
		{
			// Abort any running open or close first, so the two animations never fight over
			// TranslationX.
			flyout.AbortAnimation(FlyoutAnimationKey);
			var animation = new Animation(v =>
			{
				// v runs from 0 to 1, the reverse of opening, ending at -flyoutWidth with a
				// transparent backdrop.
				flyout.TranslationX = -flyoutWidth * v;
				flyoutBackdrop.Fill = Colors.Black.WithAlpha((float)((1 - v) * FlyoutBackdropOpacity));
			}, 0, 1);
			animation.Commit(flyout, FlyoutAnimationKey, length: 250, easing: Easing.CubicIn, finished: (v, b) =>
			{
				flyout.TranslationX = -flyoutWidth;
				flyoutBackdrop.Fill = Colors.Black.WithAlpha(0);
			});
		}
		// Otherwise, just display the flyout closed
		else
		{
			flyout.TranslationX = -flyoutWidth;
			flyoutBackdrop.Fill = Colors.Black.WithAlpha(0);
		}
	}

	void UpdateFlyoutWidth()
	{
		// Update the width of the flyout with safe area margins taken into account
		flyout.WidthRequest = flyoutWidth;
		// A negative translation means hidden. Re-apply the current state without animation so the
		// new width takes effect.
		if (flyout.TranslationX < 0)
			HideFlyout();
		else
			ShowFlyout();
	}

	async void ItemClicked(object sender, EventArgs e)
	{
		// Navigate to the tab when flyout item is clicked

		var item = (sender as ContentButton).BindingContext as BaseShellItem;

		var collegamentoInternet = true;

		// Home opens without a connection check. Every other section needs one before navigating.
		if (item.Route != "HomeTab")
		{
			collegamentoInternet = await ConnectionHelper.CheckConnection();
        }

		if (collegamentoInternet)
		{
            HideFlyout(animated: true);

            // Skip navigation when the current location already contains the route.
            if (!CurrentState.Location.OriginalString.Contains(item.Route))
                await GoToAsync($"///{item.Route}", true);
        }
    }

    void MenuClicked(object sender, EventArgs e)
	{
		// Animate the flyout to open when the menu icon is clicked
		ShowFlyout(animated: true);
	}

	void CloseFlyoutClicked(object sender, EventArgs e)
	{
		// Animate the flyout to close when the user clicks the close button
		HideFlyout(animated: true);
	}

	void FlyoutBackdropTapped(object sender, TappedEventArgs e)
	{
		// Close the flyout when the user taps outside of the flyout
		HideFlyout(animated: true);
	}

    private async void bntLogout_Clicked(object sender, EventArgs e)
    {
		var msgLogout = LocalizationResourceManager["logOutMsg"].ToString();
		// The localized text marks line breaks with the _NEWLINE_ token.
		msgLogout = msgLogout.Replace("_NEWLINE_", "\n");

		var isConfirmed = await DisplayAlert(LocalizationResourceManager["Attenzione"].ToString(), msgLogout, LocalizationResourceManager["si"].ToString().ToUpper(), "NO");

		if (isConfirmed)
		{
			SecureStorage.Remove("abbonatoItem");
			SecureStorage.Remove("abbonamentoAssociato");

			// Resolving a new shell reruns the constructor, which now finds no subscription and
			// shows the sign-in page.
			Application.Current.MainPage = Application.Current
				.Handler.MauiContext.Services
				.GetRequiredService<AppShell>();
		}
	}

    private async void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        HideFlyout(animated: true);

        await Shell.Current.Navigation.PushAsync(new ProfilePage(new NavigationService()));
    }
}
