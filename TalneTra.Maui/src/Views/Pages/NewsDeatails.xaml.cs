/*
 * Fills a news detail page from one item: the constructor shows title, description and a localized
 * insertion stamp rebuilt from the item's date text, then relabels the header; the back button
 * pops the navigation stack.
 */
using TalneTra.Core.Models;
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Platform;

namespace TalneTra.Maui.Views.Pages;

public partial class NewsDeatails : ContentPage
{
    public LocalizationResourceManager LocalizationResourceManager => LocalizationResourceManager.Instance;

    public NewsDeatails(NewsItem news)
    {
        InitializeComponent();

        NavigationPage.SetHasNavigationBar(this, true);

        string dataInserimento = LocalizationResourceManager["inseritaIL"].ToString();

        // DataNews must hold a date and a time separated by a space, or the index 1 lookup throws.
        string dataarray = news.DataNews.Split(' ')[0];
        string oraarray = news.DataNews.Split(' ')[1];

        // Reorders the dash-separated parts to day/month/year and keeps hours:minutes, so "Y-M-D
        // h:m:s" becomes "D/M/Y h:m".
        dataarray = $"{dataarray.Split('-')[2]}/{dataarray.Split('-')[1]}/{dataarray.Split('-')[0]}";
        oraarray = $"{oraarray.Split(':')[0]}:{oraarray.Split(':')[1]}";

        dataInserimento = $"{dataInserimento} {dataarray} {oraarray}";

        lblDataInserimento.Text = dataInserimento;

        lblTitolo.Text = news.Titolo;
        lblDescrizione.Text = news.Description;

        // The header label and image are looked up inside the HeaderPagina view.
        ContentView headerFrameBG = (ContentView)FindByName("HeaderPagina");
        Label lblTitoloPagina = (Label)headerFrameBG.FindByName("TitoloPagina");
        Image imgLogoheader = (Image)headerFrameBG.FindByName("LogoHeader");

        imgLogoheader.Source = "document_bar.png";
        lblTitoloPagina.Text = "News";
    }

    void ImgBackButton_Clicked(object sender, EventArgs e)
    {
        Application.Current.MainPage.Navigation.PopAsync();
    }
}
