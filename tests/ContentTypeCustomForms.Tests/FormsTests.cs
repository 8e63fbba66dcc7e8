/*
 * Starts the example site as a separate process and drives its custom list forms over HTTP, the
 * way a browser would. One Site fixture is shared by all the tests in the class. Each test fetches
 * a form page, scrapes its hidden fields and control names with regular expressions, and posts
 * values back. It then checks the HTML that comes back: the text box value, the drop-down options
 * and which option is selected.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

namespace ContentTypeCustomForms.Tests
{
    //example/start on a free loopback port; stopped by its processes' ids
    public sealed class Site : IDisposable
    {
        private readonly Process start;
        public readonly HttpClient Client;

        /// <summary>
        /// Binding to port 0 lets the OS choose a free port. The listener is then stopped so the
        /// script can bind that port itself, passed in the PORT variable.
        /// </summary>
        public Site()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var info = new ProcessStartInfo(AppContext.BaseDirectory + "../../../../../example/start");
            info.Environment["PORT"] = port.ToString();
            start = Process.Start(info)!;
            Client = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}/") };
            // Polls once a second, at most 300 times, until the form page answers with a success
            // status. Connection errors come out of .Result as AggregateException and are ignored.
            // It gives up early if the script exits.
            for (var tries = 0; !start.HasExited && tries < 300; tries++, Thread.Sleep(1000))
                try { if (Client.GetAsync("Form.aspx?Control=MyUserControl").Result.IsSuccessStatusCode) return; }
                catch (AggregateException) { }
            throw new Exception("example/start did not serve the forms");
        }

        /// <summary>
        /// The whole tree is killed because the script itself starts the server as a child process.
        /// </summary>
        public void Dispose() => start.Kill(entireProcessTree: true);
    }

    public class FormsTests : IClassFixture<Site>
    {
        /// <summary>
        /// New2 expands to "Form.aspx?Control=MyUserControl2".
        /// </summary>
        private const string New = "Form.aspx?Control=MyUserControl", New2 = New + "2";
        private readonly HttpClient client;

        public FormsTests(Site site) => client = site.Client;

        /// <summary>
        /// When nothing matches, group 1 is empty, so the result is "" and not an exception.
        /// </summary>
        private static string Find(string html, string pattern) => WebUtility.HtmlDecode(Regex.Match(html, pattern).Groups[1].Value);

        /// <summary>
        /// The pattern expects value to come before name in the input tag. It matches any name
        /// ending in myTextBox, so it also matches the control's full naming-container name.
        /// </summary>
        private static string Text(string html) => Find(html, "value=\"([^\"]*)\" name=\"\\S*myTextBox\"");

        //the options' texts, the selected one marked with '*'
        private static string[] Options(string html, string id) =>
            Regex.Matches(Regex.Match(html, $"<select[^>]*{id}.*?</select>", RegexOptions.Singleline).Value, "<option( selected=\"selected\")? value=\"[^\"]*\">([^<]*)<")
                .Select(m => (m.Groups[1].Success ? "*" : "") + WebUtility.HtmlDecode(m.Groups[2].Value)).ToArray();

        //posts the form to its action as a browser does: the page's hidden fields, then the controls' values
        private async Task<string> Post(string html, params string[] idsAndValues)
        {
            // Collects hidden inputs such as the view state. Without them the server could not
            // restore the page on postback.
            var form = Regex.Matches(html, "hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            // Arguments come in pairs of id suffix and value. Each suffix is resolved to the
            // control's full name on the page, for example "Save" to its container-prefixed name.
            for (var i = 0; i < idsAndValues.Length; i += 2)
                form[Find(html, $"name=\"(\\S*{idsAndValues[i]})\"")] = idsAndValues[i + 1];
            var response = await client.PostAsync(Find(html, "action=\"(\\S*)\""), new FormUrlEncodedContent(form));
            return await response.EnsureSuccessStatusCode().Content.ReadAsStringAsync();
        }

        private async Task<string> Choose(string country)
        {
            var html = await client.GetStringAsync(New2);
            // Setting __EVENTTARGET to the drop-down's full name makes the post act like its
            // automatic postback, so the server fills the towns list.
            return await Post(html, "ddlCountries", country, "__EVENTTARGET", Find(html, "name=\"(\\S*ddlCountries)\""));
        }

        [Fact]
        public async Task NewFormGreetsWithTheWeekday() =>
            Assert.Equal($"Today is {DateTime.Now.DayOfWeek}.", Text(await client.GetStringAsync(New)));

        [Fact]
        public async Task SavingStoresMyFieldAndTheEditFormChangesIt()
        {
            // Passing "Save" as the value of the Save button makes the server treat the post as a
            // click on it. The page that comes back is the edit form for the saved item.
            var html = await Post(await client.GetStringAsync(New), "myTextBox", "First words", "Save", "Save");
            Assert.Equal("First words", Text(html));
            await Post(html, "myTextBox", "Other words", "Save", "Save");
            // The earlier edit form's action is fetched again, so the assertion reads the stored
            // value rather than the post's echo.
            Assert.Equal("Other words", Text(await client.GetStringAsync(Find(html, "action=\"(\\S*)\""))));
        }

        [Fact]
        public async Task NewFormListsTheCountries() =>
            Assert.Equal(new[] { "", "Denmark", "Finland", "Norway", "Sweden" }, Options(await client.GetStringAsync(New2), "ddlCountries"));

        [Fact]
        public async Task ChoosingACountryListsItsTowns() =>
            Assert.Equal(new[] { "", "Helsinki", "Espoo", "Tampere", "Vantaa", "Turku" }, Options(await Choose("Finland"), "ddlTowns"));

        [Fact]
        public async Task TheEditFormSelectsTheSavedCountryAndTown()
        {
            // Posts from the page returned by Choose, where the towns list already holds Sweden's
            // towns, so Malmö is a valid choice.
            var html = await Post(await Choose("Sweden"), "ddlCountries", "Sweden", "ddlTowns", "Malmö", "Save", "Save");
            Assert.Equal(new[] { "", "Denmark", "Finland", "Norway", "*Sweden" }, Options(html, "ddlCountries"));
            Assert.Equal(new[] { "", "Stockholm", "Gothenburg", "*Malmö", "Uppsala", "Västerås" }, Options(html, "ddlTowns"));
        }

        [Fact]
        public async Task SavingWithNoCountryOpensTheEditFormOnTheEmptyEntry() =>
            Assert.Equal("*", Options(await Post(await client.GetStringAsync(New2), "ddlCountries", "", "Save", "Save"), "ddlCountries")[0]);
    }
}
