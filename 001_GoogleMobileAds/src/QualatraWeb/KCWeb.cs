using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using UnityEngine;

namespace QualatraWeb
{
    // Posts a form to a url in the background; status turns true when it is done, with the answer
    // in textResult, or the reason in error.
    public class KCWeb
    {
        private static KCWeb instance;
        public string textResult = string.Empty;
        public string error;
        public volatile bool status;

        public static KCWeb Instance
        {
            get
            {
                if (instance == null) instance = new KCWeb();
                return instance;
            }
        }

        public void retrieveText(string url, WWWForm form, int timeoutSeconds, int tries, bool trimResult)
        {
            status = false;
            byte[] data = form.data;
            Task.Run(async () =>
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(timeoutSeconds) })
                    for (int i = 0; i < tries; i++)
                    {
                        try
                        {
                            var content = new ByteArrayContent(data);
                            content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                            HttpResponseMessage response = await client.PostAsync(url, content);
                            response.EnsureSuccessStatusCode();
                            string text = await response.Content.ReadAsStringAsync();
                            textResult = trimResult ? text.Trim() : text;
                            error = null;
                            break;
                        }
                        catch (Exception e)
                        {
                            error = e.Message;
                        }
                    }
                status = true;
            });
        }

        public void destroyInstance()
        {
            if (instance == this) instance = null;
        }
    }
}
