/*
 * Checks the starting state of the app shell: the flyout sections in order, the three home cards,
 * a flyout without Logout, and that each section opens its expected page. The loop ends on Home,
 * and no alert may appear along the way.
 */
using TalneTra.Maui;
using TalneTra.Maui.Views.Pages;

namespace TalneTra.Tests;

[Collection("booking")]
public class StartTests
{
    [Fact]
    public void TheAppStartsOnHomeAndEverySectionOpensItsPage()
    {
        using var phone = Phone.Phone.Start();

        // Sections must appear in exactly this order.
        var shell = Assert.IsType<AppShell>(phone.Shell);
        Assert.Equal(["Home", "E-Ticket", "News", "Partenze", "Servizi PMR", "My Area", "Contatti"], shell.ShellSections.Select(s => s.Title));
        var home = Assert.IsType<HomePage>(phone.ShownPage);
        Assert.Equal(["E-Ticket", "News", "Partenze"], ((TalneTra.Core.Interfaces.ViewModels.IHomePageViewModel)home.BindingContext).Cards.Select(c => c.Title));

        var flyout = phone.Execute($"tap {phone.LineOf("[menu.png]")}");
        Assert.Contains("[Contatti]", flyout);
        Assert.DoesNotContain("[Logout]", flyout);
        // Chiudi closes the flyout, so its entries leave the screen.
        Assert.DoesNotContain("[Contatti]", phone.Tap("[Button Chiudi]"));

        // My Area opens the sign-in page because no subscription is linked.
        foreach (var (section, page) in new[] { ("E-Ticket", typeof(AcquistiPage)), ("News", typeof(MyNewsPage)), ("Partenze", typeof(PartenzePage)),
            ("Servizi PMR", typeof(PmrPage)), ("My Area", typeof(AccediPage)), ("Contatti", typeof(SupportPage)), ("Home", typeof(HomePage)) })
        {
            phone.OpenSection(section);
            Assert.IsType(page, phone.ShownPage);
        }
        Assert.Empty(phone.Alerts);
    }
}
