// Stand-in for Unity's WWW and JsonUtility (UnityEngine): WWW fetches file:// and http:// URLs for
// real with .NET before it is yielded; JsonUtility hands on to System.Text.Json, fields included.
using System;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public WWW(string url)
        {
            try
            {
                var uri = new Uri(url);
                bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : s_client.GetByteArrayAsync(uri).GetAwaiter().GetResult();
            }
            catch (Exception e) when (e is IOException || e is HttpRequestException || e is UriFormatException || e is UnauthorizedAccessException || e is OperationCanceledException)
            {
                error = e.Message;
                bytes = new byte[0];
            }
        }

        public string error { get; }

        public byte[] bytes { get; }

        public void LoadImageIntoTexture(Texture2D texture)
        {
            texture.LoadImage(bytes);
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions s_options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, s_options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), s_options);
        }
    }
}
