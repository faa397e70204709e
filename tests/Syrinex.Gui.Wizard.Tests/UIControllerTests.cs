/*
 * Tests UIController navigation with the test class itself acting as IPageProvider, recording in
 * _shown each page title passed to SetPage. The Wizard subclass registers one Page per name, both
 * as a page and as an ordered step. A Page marked Skip calls SkipPage from LoadPage, so navigation
 * carries on past it. A further test writes a resource index XML and reads control texts through
 * Resource.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Syrinex.Gui.Wizard;
using Syrinex.Gui.Wizard.Resources;
using Xunit;

public class UIControllerTests : IPageProvider
{
    private readonly List<string> _shown = new List<string>();
    public string SectionTitle { get; set; }
    /// <summary>
    /// Every page the controller shows is recorded in order, skipped ones included.
    /// </summary>
    public void SetPage(IPage page) { _shown.Add(page.PageTitle); }

    private class Page : IPage
    {
        public bool Skip;
        public Page(string title, UIController controller) { PageTitle = title; Controller = controller; }
        public string PageTitle { get; }
        public UserControl PageControl => null;
        public UIController Controller { get; }
        public void LoadPage() { if (Skip) Controller.SkipPage(); }
        public bool LeavePage() => true;
    }

    private class Wizard : UIController
    {
        public readonly Dictionary<string, Page> Pages = new Dictionary<string, Page>();
        public Wizard(IPageProvider provider, params string[] names) : base(provider, null)
        {
            // AddPage registers each page under its name, and AppendStep fixes its place in the
            // Next/Back order.
            foreach (string name in names) { Pages[name] = new Page(name, this); AddPage(name, Pages[name]); AppendStep(name); }
        }
    }

    [Fact]
    public void WizardMovesNextBackAndToNamedPage()
    {
        var wizard = new Wizard(this, "Welcome", "License", "Tier", "Finish");
        wizard.MoveNext();
        wizard.MoveNext();
        wizard.MoveBack();
        wizard.MoveBack();
        // The first MoveNext shows the first page. The second MoveBack, already on the first page,
        // shows nothing.
        Assert.Equal(new[] { "Welcome", "License", "Welcome" }, _shown);
        wizard.MoveTo("Finish");
        wizard.MoveNext();
        // MoveNext on the last page stays there, and SectionTitle follows the current page.
        Assert.Equal("Finish", wizard.CurrentPage.PageTitle);
        Assert.Equal("Finish", SectionTitle);
    }

    [Fact]
    public void SkippedPageIsPassedInTheDirectionOfTheMove()
    {
        var wizard = new Wizard(this, "A", "B", "C");
        wizard.Pages["B"].Skip = true;
        wizard.MoveNext();
        wizard.MoveNext();
        Assert.Equal("C", wizard.CurrentPage.PageTitle);
        wizard.MoveBack();
        Assert.Equal("A", wizard.CurrentPage.PageTitle);
        // Skipped page B is still shown, since LoadPage runs, before the controller moves past it
        // in either direction.
        Assert.Equal(new[] { "A", "B", "C", "B", "A" }, _shown);
    }

    [Fact]
    public void PageTextsComeFromTheResourceIndex()
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "<Resources><Control Name='LicensePage' Title='License' Description='Read it'>" +
            "<Item Key='AcceptLicenseText'>I accept</Item></Control></Resources>");
        // Setting ResourceFile loads the index that the static Resource lookups read.
        new Wizard(this).ResourceFile = file;
        ControlResource resource = Resource.GetControlResource("LicensePage");
        Assert.Equal("License", resource.Title);
        Assert.Equal("Read it", resource.Description);
        Assert.Equal("I accept", resource["AcceptLicenseText"]);
        Assert.Null(resource["Missing"]);
        // An unknown control name gives a resource whose Title is null, not a null resource.
        Assert.Null(Resource.GetControlResource("Other").Title);
        File.Delete(file);
    }
}
