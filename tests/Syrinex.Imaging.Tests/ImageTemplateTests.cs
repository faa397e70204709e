/*
 * Checks ImageTemplate rendering, cloning, lookup by name and XML round trips. The 300x100
 * template holds a static PAY label, an Amount field with a default, and a Micr field. Rendered
 * output is judged by counting dark pixels in each element's rectangle with Ink, so the tests
 * confirm text is present without depending on exact glyph shapes.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Syrinex.Imaging;
using Xunit;

public class ImageTemplateTests
{
    static ImageTemplate Template()
    {
        var t = new ImageTemplate { Name = "Front", Size = new Size(300, 100) };
        t.Elements.Add(new StaticTextElement("PAY", "DejaVu Sans", 20, new Point(0, 0), new Size(100, 40)));
        t.Elements.Add(new DynamicTextElement { Key = "Amount", DefaultValue = "0.00", FontName = "DejaVu Sans", EmSize = 20, Location = new Point(0, 50), Size = new Size(100, 40) });
        // No DefaultValue is set for Micr.
        t.Elements.Add(new DynamicTextElement { Key = "Micr", FontName = "IDAutomationMICR", EmSize = 12, Location = new Point(150, 0), Size = new Size(150, 100) });
        return t;
    }

    // Counts the dark pixels of a rectangle.
    static int Ink(Image image, Rectangle r)
    {
        // The cast requires RenderImage to return a Bitmap.
        var b = (Bitmap)image;
        int n = 0;
        for (int y = r.Top; y < r.Bottom; y++)
            for (int x = r.Left; x < r.Right; x++)
                if (b.GetPixel(x, y).GetBrightness() < 0.5f) n++;
        return n;
    }

    [Fact]
    public void RenderImageDrawsStaticAndDynamicText()
    {
        var values = new StringDictionary { { "Amount", "12.34" }, { "Micr", "123456789" } };
        var t = Template();
        // Only dynamic elements contribute keys, and they come in element order.
        Assert.Equal(new[] { "Amount", "Micr" }, t.GetDynamicKeys());
        using (var image = t.RenderImage(values))
        {
            Assert.Equal(new Size(300, 100), image.Size);
            // More than 20 dark pixels in a box shows that something was drawn there.
            Assert.True(Ink(image, new Rectangle(0, 0, 100, 40)) > 20);
            Assert.True(Ink(image, new Rectangle(0, 50, 100, 40)) > 20);
            // The MICR font comes from the assembly's resources.
            Assert.True(Ink(image, new Rectangle(150, 0, 150, 100)) > 20);
        }
    }

    [Fact]
    public void DynamicTextTakesTheValueOrTheDefaultWhenTheKeyIsMissing()
    {
        var t = Template();
        // Drops Micr so only the Amount field's behaviour is measured.
        t.Elements.RemoveAt(2);
        using (var missing = t.RenderImage(new StringDictionary()))
        using (var empty = t.RenderImage(new StringDictionary { { "Amount", "" } }))
        {
            Assert.True(Ink(missing, new Rectangle(0, 50, 100, 40)) > 20);
            // A missing key falls back to the 0.00 default, but a key present with an empty value
            // draws nothing.
            Assert.Equal(0, Ink(empty, new Rectangle(0, 50, 100, 40)));
        }
    }

    [Fact]
    public void CloneCopiesElementsExactlyAndCollectionFindsByName()
    {
        var t = Template();
        var copy = (ImageTemplate)t.Clone();
        // Clearing the clone's elements leaves the original with its three, so the clone owns its
        // own list.
        copy.Elements.Clear();
        Assert.Equal(3, t.Elements.Count);
        Assert.Equal(t.Elements[1].Id, ((ImageTemplate)t.Clone()).Elements[1].Id);
        // Cloning the template keeps element Ids, while cloning an element on its own gives it a
        // new Id.
        Assert.NotEqual(t.Elements[1].Id, ((GraphicsElement)t.Elements[1].Clone()).Id);
        var templates = new ImageTemplateCollection { t };
        Assert.Same(t, templates["Front"]);
        // The collection indexer matches on Name and returns null when nothing matches.
        Assert.Null(templates["Back"]);
    }

    [Fact]
    public void TemplatesRoundTripThroughXml()
    {
        var templates = new ImageTemplateCollection { Template() };
        var serializer = new XmlSerializer(typeof(ImageTemplateCollection));
        var w = new StringWriter();
        serializer.Serialize(w, templates);
        // Elements are serialised under a GraphicsElements element.
        Assert.Contains("<GraphicsElements>", w.ToString());
        var back = (ImageTemplateCollection)serializer.Deserialize(new StringReader(w.ToString()));
        var t = back["Front"];
        Assert.Equal(new Size(300, 100), t.Size);
        // Element subtypes survive deserialisation, which is why these casts succeed.
        Assert.Equal("PAY", ((StaticTextElement)t.Elements[0]).Text);
        Assert.Equal("0.00", ((DynamicTextElement)t.Elements[1]).DefaultValue);
        Assert.Equal(new Point(0, 50), t.Elements[1].Location);
    }
}
