// Engine stand-in: a real HTTP request, a POST when data is given. The environment variable
// WWW_BASE_URL, when set, replaces scheme, host and port of every request URL.
using System;
using System.Collections;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient sClient = new HttpClient();

        private Task mRequest;
        private string mText = "";
        private string mError;

        public WWW(string _url, byte[] _postData, Hashtable _headers)
        {
            HttpRequestMessage _message = new HttpRequestMessage(_postData != null ? HttpMethod.Post : HttpMethod.Get, Redirect(_url));
            if (_postData != null)
            {
                _message.Content = new ByteArrayContent(_postData);
                _message.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
            foreach (DictionaryEntry _header in _headers)
            {
                if ((string)_header.Key == "Host")
                {
                    _message.Headers.Host = (string)_header.Value;
                }
                else
                {
                    // A content header such as Content-Type is refused by the request's header
                    // collection, so TryAddWithoutValidation returns false and the header is
                    // dropped; Unity's WWW sends a Content-Type given here.
                    _message.Headers.TryAddWithoutValidation((string)_header.Key, (string)_header.Value);
                }
            }
            mRequest = Send(_message);
        }

        public bool isDone
        {
            get { return mRequest.IsCompleted; }
        }

        public string text
        {
            get { return mText; }
        }

        /// <summary>
        /// Null when the request succeeded.
        /// </summary>
        public string error
        {
            get { return mError; }
        }

        private static Uri Redirect(string _url)
        {
            string _baseUrl = Environment.GetEnvironmentVariable("WWW_BASE_URL");
            if (string.IsNullOrEmpty(_baseUrl))
            {
                return new Uri(_url);
            }
            Uri _base = new Uri(_baseUrl);
            UriBuilder _builder = new UriBuilder(_url);
            _builder.Scheme = _base.Scheme;
            _builder.Host = _base.Host;
            _builder.Port = _base.Port;
            return _builder.Uri;
        }

        private async Task Send(HttpRequestMessage _message)
        {
            try
            {
                using (HttpResponseMessage _response = await sClient.SendAsync(_message))
                {
                    mText = await _response.Content.ReadAsStringAsync();
                    if (!_response.IsSuccessStatusCode)
                    {
                        mError = (int)_response.StatusCode + " " + _response.ReasonPhrase;
                    }
                }
            }
            catch (Exception _e)
            {
                mError = _e.Message;
            }
        }
    }
}
