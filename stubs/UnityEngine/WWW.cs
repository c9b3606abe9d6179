// Stand-in for Unity's WWW, for the file:// URLs the game reads: the text, a texture whose size
// comes from the PNG, or an error when the file is missing. It is done at once; yielding it
// resumes the coroutine on the next frame.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW : YieldInstruction, IDisposable
    {
        private readonly byte[] data;

        public WWW(string url)
        {
            this.url = url;
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            if (url.Contains("://") && !url.StartsWith("file://"))
            {
                error = "Cannot connect to destination host";
                return;
            }
            try
            {
                data = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                error = e is FileNotFoundException || e is DirectoryNotFoundException ? "Couldn't open file " + path : e.Message;
            }
        }

        public string url { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public byte[] bytes { get { return data; } }
        public string text { get { return data == null ? string.Empty : System.Text.Encoding.UTF8.GetString(data); } }

        public Texture2D texture
        {
            get
            {
                if (data == null) return null;
                var tex = new Texture2D(8, 8);
                return tex.LoadImage(data) ? tex : null;
            }
        }

        public void Dispose()
        {
        }
    }
}
