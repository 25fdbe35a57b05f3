/*
 * Checks that the root page of a fresh site shows zero in lblCount and lblQuantity, and that a
 * search for an unknown part still shows zero.
 */
using Xunit;

namespace PELROLIN.Tests
{
    public class FreshSiteTests
    {
        [Fact]
        public void MaterialsListOfAFreshSiteIsEmptyAndSearchFindsNothing()
        {
            Browser browser = new Browser().Get("/");
            Assert.Equal("/", browser.Path);
            Assert.Equal("0", browser.Text("lblCount"));
            Assert.Equal("0", browser.Text("lblQuantity"));

            browser.Click("btnSearch", ("txtSearchMaterials", "NO-SUCH-PART"));
            Assert.Equal("0", browser.Text("lblCount"));
        }
    }
}
