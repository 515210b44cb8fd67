/*
 * Tests that drive SampleProj's classes directly. They cover a WinForms round trip between two
 * forms, food costs by animal type, an HTML table rendered through XSLT, the XML comparison
 * report, and a private directory check reached by reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using SampleProj;
using Xunit;

public class SampleFormTests
{
    [Fact]
    public void SecondFormSendsTheChangedNameBackToFirstForm()
    {
        using (var form = new FirstForm())
        using (var timer = new Timer { Interval = 100 })
        {
            form.Show();
            // Before the second form opens, the first form's label already shows the name it will
            // send.
            Assert.Contains(form.Controls.OfType<Label>(), label => label.Text == "Data sent to second form is: Some Name");
            // The dialog blocks the click below, so its Close button is clicked from the dialog's own message loop.
            timer.Tick += (sender, e) =>
            {
                // The timer ticks on the UI thread, and the modal dialog's message loop keeps
                // those ticks coming, so the open second form can be found here.
                var secondForm = Application.OpenForms.OfType<SecondForm>().FirstOrDefault();
                if (secondForm != null)
                {
                    // Stopping the timer first means a later tick cannot click Close a second
                    // time.
                    timer.Stop();
                    secondForm.Controls.OfType<Button>().Single(button => button.Text == "Close").PerformClick();
                }
            };
            timer.Start();

            // PerformClick returns only after the dialog has closed, so the check below sees the
            // name that was sent back.
            form.Controls.OfType<Button>().Single(button => button.Text == "SecondForm").PerformClick();

            Assert.Contains(form.Controls.OfType<Label>(), label => label.Text == "Data sent to second form is: Some Name was changed");
        }
    }
}

public class PetAnimalsTests
{
    [Theory]
    [InlineData(AnimalType.Cat, 10.0)]
    [InlineData(AnimalType.Dog, 5.0)]
    public void TheFoodCostFollowsTheAnimalType(AnimalType animalType, double foodCost)
    {
        // InlineData cannot hold decimals, so each cost arrives as a double and is converted, for
        // example 10.0 to 10m, to compare with GetFoodCost's decimal.
        Assert.Equal((decimal)foodCost, new PetAnimals(animalType).GetFoodCost());
    }

    [Fact]
    public void AnAnimalTypeOutsideCatAndDogHasNoFoodCost()
    {
        // Casting 2 gives an AnimalType that neither case of the theory covers, and the test
        // expects GetFoodCost to throw NullReferenceException for it.
        Assert.Throws<NullReferenceException>(() => new PetAnimals((AnimalType)2).GetFoodCost());
    }
}

public class DataTableToHTMLUsingXSLTTests
{
    [Fact]
    public void TableRendersEachRowWithItsCells()
    {
        // Each row becomes its cell texts joined by commas. Parsing with XDocument also requires
        // the output to be well-formed XML.
        var rows = XDocument.Parse(new DataTableToHTMLUsingXSLT().Table()).Descendants("tr")
            .Select(row => string.Join(",", row.Elements("td").Select(cell => cell.Value)));
        Assert.Equal(new[] { "Col1,Col2", "Col3,Col4" }, rows);
    }
}

public class UsingXMLDiffPatchTests
{
    public UsingXMLDiffPatchTests()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        // CompareXMLs reads and writes files by relative name, so each instance moves the current
        // directory to a fresh folder of its own.
        Directory.SetCurrentDirectory(folder);
    }

    [Fact]
    public void AChangedValueShowsWithItsOldAndNewValue()
    {
        File.WriteAllText("Original.xml", "<order><item>pen</item><price>10</price></order>");
        File.WriteAllText("Changed.xml", "<order><item>pen</item><price>12</price></order>");
        // Each change row has the old value's cell before the new value's, so 10 and then 12
        // appear side by side.
        Assert.Contains("<td>10</td><td>12</td>", new UsingXMLDiffPatch().CompareXMLs());

        // A second comparison rewrites Output.xml, which the first one has to have let go of.
        File.WriteAllText("Changed.xml", "<order><item>pen</item><price>14</price></order>");
        Assert.Contains("<td>10</td><td>14</td>", new UsingXMLDiffPatch().CompareXMLs());
    }

    [Fact]
    public void ChildOrderAndPrefixesAreNoChange()
    {
        File.WriteAllText("Original.xml", "<o:order xmlns:o=\"urn:orders\"><o:item>pen</o:item><o:price>10</o:price></o:order>");
        File.WriteAllText("Changed.xml", "<p:order xmlns:p=\"urn:orders\"><p:price>10</p:price><p:item>pen</p:item></p:order>");
        // The two documents share one namespace under different prefixes and swap item and price.
        // With no change rows, the report's header uses only th cells, so no td appears.
        Assert.DoesNotContain("<td>", new UsingXMLDiffPatch().CompareXMLs());
    }
}

public class DirectorySearchTests
{
    [Fact]
    public void SkipDirectoryLooksForTextFilesInSubfoldersOnly()
    {
        // SkipDirectory is private, so it is fetched by reflection with its exact single-string
        // signature.
        MethodInfo skipDirectory = typeof(DirectorySearch).GetMethod("SkipDirectory", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string) }, null);
        string top = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(Path.Combine(top, "sub"));
        File.WriteAllText(Path.Combine(top, "top.txt"), "");
        // A .txt file only at the top level, and none in the subfolder, gives false.
        Assert.False((bool)skipDirectory.Invoke(new DirectorySearch(), new object[] { top }));

        File.WriteAllText(Path.Combine(top, "sub", "sub.txt"), "");
        // Once the subfolder holds a .txt file, the result is true.
        Assert.True((bool)skipDirectory.Invoke(new DirectorySearch(), new object[] { top }));
    }
}
