// Stand-in for UnityEngine.WWW: a real GET through .NET's HttpClient (file:// URLs read the file) on a background task.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly string url;
        volatile bool fetched;
        readonly int frame = Time.frameCount;
        byte[] data = new byte[0];
        string err;
        AssetBundle bundle;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(Fetch);
        }

        async Task Fetch()
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile) data = File.ReadAllBytes(uri.LocalPath);
                else
                {
                    using (HttpResponseMessage r = await client.GetAsync(uri))
                    {
                        data = await r.Content.ReadAsByteArrayAsync();
                        if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
            }
            catch (Exception ex) { err = ex.Message; }
            fetched = true;
        }

        // As in Unity, a request is seen done no sooner than the frame after it was made.
        bool done { get { return fetched && Time.frameCount > frame; } }

        public override bool keepWaiting { get { return !done; } }

        public bool isDone { get { return done; } }

        /// <summary>
        /// Unity reports partial progress while a download runs; here progress stays 0 until the
        /// request is seen done, then jumps to 1.
        /// </summary>
        public float progress { get { return done ? 1 : 0; } }

        public string error { get { return done ? err : null; } }

        public byte[] bytes { get { return done ? data : new byte[0]; } }

        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && done && err == null) bundle = new AssetBundle { name = Path.GetFileName(new Uri(url).LocalPath) };
                return bundle;
            }
        }

        public void Dispose() { }
    }
}
