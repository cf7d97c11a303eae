// Calls the form's web remote on this machine while the test thread keeps the UI running.
using System.Net.Http;

namespace RadioMixerAutomation.Tests
{
    internal static class Web
    {
        public const string Admin = "CHANGE_ME_WEB_PASSWORD";
        public const string LiveDj = "CHANGE_ME_WEB_LIVE_PASSWORD";
        /// <summary>
        /// One client is shared by every call; the five-second timeout makes a server that never
        /// answers fail the call instead of blocking the test.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        /// <summary>
        /// Blocks through Ui.Await, which keeps pumping the message loop, so a request the form's
        /// web server answers on the UI thread can still complete.
        /// </summary>
        public static (int Status, string Body) Get(string path, string password = null, int? port = null) =>
            Ui.Await(GetAsync(path, password, port));

        public static Task<(int Status, string Body)> GetAsync(string path, string password = null, int? port = null)
        {
            // Without a port, the one NewWorkDir picked for the form is used.
            var request = new HttpRequestMessage(HttpMethod.Get, $"http://127.0.0.1:{port ?? Ui.Port}{path}");
            if (password != null)
                request.Headers.Add("X-Password", password);

            return Send(request);
        }

        private static async Task<(int, string)> Send(HttpRequestMessage request)
        {
            using var response = await client.SendAsync(request).ConfigureAwait(false);
            // SendAsync returns error statuses instead of throwing, so tests can assert on the
            // status number and body.
            return ((int)response.StatusCode, await response.Content.ReadAsStringAsync().ConfigureAwait(false));
        }
    }
}
