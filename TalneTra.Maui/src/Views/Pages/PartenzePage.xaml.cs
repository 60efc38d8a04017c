/*
 * Shows departures filtered by port, fetched through BookingHelper.GetPartenze with the language
 * fixed to "it". Appearing, picking a port, tapping and pull-to-refresh all run the same sequence:
 * show the shell's activity indicator, await GetPartenze, hide it, then alert on null, alert on an
 * empty list, or store the list in the view model's partenze and rebind the page. An empty port
 * string requests all ports. Failed or empty fetches leave the view model's previous list in
 * place.
 */
using TalneTra.Core.Helper;
using TalneTra.Core.Interfaces;
using TalneTra.Core.Interfaces.Services;
using TalneTra.Core.Interfaces.ViewModels;
using TalneTra.Core.Models;
using SkiaSharp.Extended.UI.Controls;
using System.Collections.Generic;

namespace TalneTra.Maui.Views.Pages;
public partial class PartenzePage : BaseRootContentPage
{
	public LocalizationResourceManager LocalizationResourceManager
	{
		get { return LocalizationResourceManager.Instance; }
	}
	ActivityIndicator indicator;
	public List<TalneTra.Maui.Helper.GroupHelper> Partenze { get; private set; } = new List<Helper.GroupHelper>();
	IPartenzeViewModel _viewModel;
	public PartenzePage(IPartenzeViewModel viewModel, INavigationService navigationService) : base(navigationService)
	{
		InitializeComponent();

		var shell = (AppShell)Shell.Current;
		// The indicator belongs to the AppShell, looked up by name, so every fetch here toggles a
		// loader shared with the shell.
		indicator = shell.FindByName<ActivityIndicator>("loaderDallevia");

		_viewModel = viewModel;
		// Gives bindings an empty list until the first fetch in OnAppearing completes.
		_viewModel.partenze = new List<PartenzaItem>();
		// The localized entry added last sits at index 6; both filter paths below treat that index
		// as all ports.
		List<string> items = new List<string>() { "Capri", "Napoli", "Ischia", "Procida", "Pozzuoli", "Sorrento", LocalizationResourceManager["Tutte"].ToString() };
		filtroPorto.ItemsSource = items;
		this.BindingContext = _viewModel;
	}
	public async Task<List<PartenzaItem>> GetPartenze(string porto)
	{
		try
		{
			return await BookingHelper.GetPartenze(porto, "it");
		}
		catch (Exception ex)
		{
			// Null marks a failed request, as distinct from an empty list, which means the service
			// returned no departures. Callers branch on that difference and show the error alert.
			return null;
		}
	}
	protected async override void OnAppearing()
	{
		base.OnAppearing();
		indicator.IsRunning = true;
		indicator.IsVisible = true;
		List<PartenzaItem> lista = await GetPartenze("");
		indicator.IsRunning = false;
		indicator.IsVisible = false;
		if (lista == null)
		{
			await DisplayAlert(LocalizationResourceManager["Errore"].ToString(), LocalizationResourceManager["ErroreImprevisto"].ToString(), "OK");
		}
		else if (lista.Count == 0)
		{
			await DisplayAlert("Info", LocalizationResourceManager["NessuaPartenza"].ToString(), "OK");
		}
		else
		{
			_viewModel.partenze = lista;

			this.BindingContext = _viewModel;
		}
	}
	private async void filtroPorto_SelectedIndexChanged(object sender, EventArgs e)
	{
		indicator.IsRunning = true;
		indicator.IsVisible = true;
		Picker filtro = (Picker)sender;
		string porto = "";
		int selectedIndex = filtro.SelectedIndex;
		// Index 6 maps to an empty port, the same request the initial load makes.
		if (selectedIndex != 6)
		{
			porto = (string)filtro.ItemsSource[selectedIndex];
		}
		else
		{
			porto = "";
		}


		var partenze = await GetPartenze(porto);
		indicator.IsRunning = false;
		indicator.IsVisible = false;
		if (partenze == null)
		{
			await DisplayAlert(LocalizationResourceManager["Errore"].ToString(), LocalizationResourceManager["ErroreImprevisto"].ToString(), "OK");
		}
		else if (partenze.Count == 0)
		{
			await DisplayAlert("Info", LocalizationResourceManager["NessuaPartenza"].ToString(), "OK");
		}
		else
		{
			filtroPorto.IsEnabled = false;
			_viewModel.partenze = partenze;

			this.BindingContext = _viewModel;
			filtroPorto.IsEnabled = true;
		}
	}
	private async Task ricaricaPartenze()
	{
		try
		{
			indicator.IsRunning = true;
			indicator.IsVisible = true;
			string porto = "";
			// SelectedItem is null before any port is picked, so a refresh then reloads all ports.
			if (filtroPorto.SelectedItem != null && filtroPorto.SelectedIndex != 6)
			{
				porto = filtroPorto.SelectedItem.ToString();
			}
			else
			{
				porto = "";
			}
			var partenze = await GetPartenze(porto);
			indicator.IsRunning = false;
			indicator.IsVisible = false;
			if (partenze == null)
			{
				await DisplayAlert(LocalizationResourceManager["Errore"].ToString(), LocalizationResourceManager["ErroreImprevisto"].ToString(), "OK");
				return;
			}
			else if (partenze.Count == 0)
			{
				await DisplayAlert("Info", LocalizationResourceManager["NessuaPartenza"].ToString(), "OK");
				return;
			}
			else
			{
				_viewModel.partenze = partenze;

				this.BindingContext = _viewModel;
			}
		}
		catch (Exception ex)
		{
			// GetPartenze already turns fetch errors into null, so this catches failures
			// elsewhere, such as in DisplayAlert.
			await DisplayAlert(LocalizationResourceManager["Errore"].ToString(), LocalizationResourceManager["ErroreImprevisto"].ToString(), "OK");
		}
	}

	private async void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
	{
		await ricaricaPartenze();
	}

	private void TapGestureRecognizer_Tapped_1(object sender, TappedEventArgs e)
	{
		// Focusing the picker opens its selection list, so this tap acts as a shortcut to the
		// filter.
		filtroPorto.Focus();
	}

	private async void RefreshView_Refreshing(object sender, EventArgs e)
	{
		// The pull-to-refresh spinner is cleared at once; the shell indicator inside
		// ricaricaPartenze shows progress instead.
		refreshViewPartenze.IsRefreshing = false;
		await ricaricaPartenze();
	}
}
