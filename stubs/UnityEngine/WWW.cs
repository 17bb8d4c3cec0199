// Stands in for the Unity engine: UnityEngine.WWW, a real HTTP GET run on a background thread. A
// coroutine yielding it resumes on the next frame once it is done; reading a result before then
// waits for it. error is null on success and set on failure or a non-2xx answer; texture takes its
// size from the PNG header.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task request;
        private byte[] body = new byte[0];
        private string failure;

        public WWW(string url)
        {
            request = Task.Run(() => Fetch(url));
        }

        private void Fetch(string address)
        {
            try
            {
                using (HttpResponseMessage response = client.GetAsync(address).GetAwaiter().GetResult())
                {
                    body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode)
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception ex)
            {
                failure = ex.Message;
            }
        }

        internal void WaitDone()
        {
            request.Wait();
        }

        /// <summary>
        /// Lets go of the downloaded bytes once the request is over.
        /// </summary>
        public void Dispose()
        {
            WaitDone();
            body = new byte[0];
        }

        public string error
        {
            get
            {
                WaitDone();
                return failure;
            }
        }

        private byte[] bytes
        {
            get
            {
                WaitDone();
                return body;
            }
        }

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public Texture2D texture
        {
            get
            {
                byte[] b = bytes;
                byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
                bool png = b.Length >= 24;
                for (int i = 0; png && i < signature.Length; i++)
                    png = b[i] == signature[i];
                if (!png)
                    return new Texture2D(8, 8);
                return new Texture2D(BigEndian(b, 16), BigEndian(b, 20));
            }
        }

        private static int BigEndian(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }
    }
}
