using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace FrameworkExtensions
{
    /// <summary>
    /// JSON client for a web API: paths are relative to the base address, bodies and replies are
    /// JSON (JavaScriptSerializer), and a failed HTTP status throws HttpRequestException.
    /// </summary>
    public class WebApiClient
    {
        #region Fields

        private readonly Uri _baseAddress;
        private readonly string _mediaType;

        #endregion //Fields

        #region Constructors

        /// <summary>
        /// The base address should end with "/" so that relative paths are appended to it.
        /// </summary>
        public WebApiClient(string baseAddress, string mediaType)
        {
            _baseAddress = new Uri(baseAddress);
            _mediaType = mediaType;
        }

        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Sends <paramref name="content"/> as JSON and reads the reply as <typeparamref name="TOut"/>.
        /// </summary>
        public async Task<TOut> PostAsync<TIn, TOut>(string url, TIn content)
        {
            var body = new StringContent(new JavaScriptSerializer().Serialize(content), Encoding.UTF8, _mediaType);
            using (var client = createClient())
            using (var response = await client.PostAsync(new Uri(_baseAddress, url), body).ConfigureAwait(false))
            {
                return await readAsync<TOut>(response).ConfigureAwait(false);
            }
        }

        public async Task<T> GetAsync<T>(string url)
        {
            using (var client = createClient())
            using (var response = await client.GetAsync(new Uri(_baseAddress, url)).ConfigureAwait(false))
            {
                return await readAsync<T>(response).ConfigureAwait(false);
            }
        }

        private HttpClient createClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(_mediaType));
            return client;
        }

        private static async Task<T> readAsync<T>(HttpResponseMessage response)
        {
            response.EnsureSuccessStatusCode();
            var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            return new JavaScriptSerializer().Deserialize<T>(json);
        }

        #endregion //Methods
    }
}
