/*
 * Wraps HttpWebRequest for simple HTTP calls. Setters adjust per-instance timeouts, a proxy switch
 * and a certificate-check flag. Every DoGet and DoPost variant builds its request through
 * GetWebRequest, then reads the body as text through GetResponseEncoding and GetResponseAsString.
 * Query strings and form bodies come from BuildQuery, and BuildRequestUrl appends them to a URL.
 * DoGet, DoPost and Download catch request failures, return "" or false, and keep the message for
 * GetLastError; the latest Set-Cookie header is kept in Cookies.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Net.Security;
using System.Web;

namespace VeldaRen
{
    public class HttpUtil
    {
        /// <summary>
        /// Holds the message of the latest caught exception. It is never cleared on success, so it
        /// can describe an earlier call.
        /// </summary>
        private string _sLastError = "";
        /// <summary>
        /// Values are in milliseconds and become HttpWebRequest.Timeout (20 s) and ReadWriteTimeout
        /// (60 s) in GetWebRequest.
        /// </summary>
        int _nTimeout = 20000;
        int _nReadWriteTimeout = 60000;
        /// <summary>
        /// When true and the URL is https, GetWebRequest changes static ServicePointManager
        /// settings, which apply to the whole process; setting the flag false later doesn't undo
        /// them.
        /// </summary>
        bool _bIgnoreSSLCheck = true;
        /// <summary>
        /// When true, each request's Proxy is set to null so it connects directly.
        /// </summary>
        private bool _bDisableWebProxy = false;      

        public string GetLastError()
        {
            return this._sLastError;
        }

        /// <summary>
        /// Applies only to requests built after this call.
        /// </summary>
        public void SetTimeout(int nTimeout)
        {
            this._nTimeout = nTimeout;
        }

        public void SetReadWriteTimeout(int nTimeout)
        {
            this._nReadWriteTimeout = nTimeout;
        }

        public void SetIgnoreSSLCheck(bool bIgnore)
        {
            this._bIgnoreSSLCheck = bIgnore;
        }

        public void SetDisableWebProxy(bool bDisabled)
        {
            this._bDisableWebProxy = bDisabled;
        }

        /// <summary>
        /// Returns the Content-Length the server reports, which is -1 when the header is absent.
        /// Any failure, including an HTTP error status thrown by GetResponse, returns 0 and is not
        /// stored in the last error.
        /// </summary>
        public long GetFileSize(string sUrl)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(sUrl);
                request.AllowAutoRedirect = true;
                request.KeepAlive = false;
                request.ProtocolVersion = HttpVersion.Version10;
                // This limit is set on the ServicePoint shared by this host, not on this request
                // alone.
                request.ServicePoint.ConnectionLimit = 24;            

                using (System.Net.WebResponse webResponse = request.GetResponse())
                {
                    return webResponse.ContentLength;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Streams the response to sSavePath in 1 KB chunks, creating or overwriting the file. It
        /// uses WebRequest.Create directly, so the instance timeouts and proxy flag aren't applied
        /// here.
        /// </summary>
        public bool Download(string sUrl, string sSavePath)
        {
            try
            {
                System.Net.WebResponse response = System.Net.WebRequest.Create(sUrl).GetResponse();
                if (response == null)
                {
                    return false;
                }

                System.IO.Stream isourceStream = response.GetResponseStream();
                System.IO.Stream targetStream = new System.IO.FileStream(sSavePath, System.IO.FileMode.Create);

                byte[] buffer = new byte[1024];
                long totalReadBytes = 0;
                int len = isourceStream.Read(buffer, 0, buffer.Length);
                while (len > 0)
                {
                    targetStream.Write(buffer, 0, len);
                    totalReadBytes += len;
                    len = isourceStream.Read(buffer, 0, buffer.Length);
                }

                isourceStream.Close();
                targetStream.Close();

                return true;
            }
            catch(Exception ex)
            {
                this._sLastError = ex.Message;
                LogUtil.Error("HttpUtil", "DoGet " + _sLastError);
                return false;
            }
        }

        public string DoGet(string sUrl, List<KeyValuePair<string, string>> lstTextParams)
        {
            return this.DoGet(sUrl, lstTextParams, null);
        }

        /// <summary>
        /// Text parameters are appended to the URL before the request is built; header pairs are
        /// added in GetWebRequest.
        /// </summary>
        public string DoGet(string sUrl, List<KeyValuePair<string, string>> lstTextParams, List<KeyValuePair<string, string>> lstHeaderParams)
        {
            if (lstTextParams != null && lstTextParams.Count > 0)
            {
                sUrl = this.BuildRequestUrl(sUrl, lstTextParams);
            }

            try
            {
                HttpWebRequest req = this.GetWebRequest(sUrl, "GET", lstHeaderParams);
                if (req == null)
                {
                    return "";
                }

                req.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
                HttpWebResponse rsp = (HttpWebResponse)req.GetResponse();
                // Cookies holds the raw Set-Cookie header of the latest successful response, or
                // null when that response had none. Each successful call overwrites it.
                Cookies = rsp.Headers.Get("Set-Cookie");
                Encoding encoding = this.GetResponseEncoding(rsp);
                return this.GetResponseAsString(rsp, encoding);
            }
            catch (Exception ex)
            {
                this._sLastError = ex.Message;
                LogUtil.Error("HttpUtil", "DoGet " + _sLastError);
            }

            return "";
        }

        public string DoPost(string sUrl, List<KeyValuePair<string, string>> lstTextParams)
        {
            return this.DoPost(sUrl, lstTextParams, null);
        }

        /// <summary>
        /// The body is lstBody encoded by BuildQuery, sent as UTF-8 bytes. GetWebRequest catches
        /// its own errors and returns null, which becomes "" here.
        /// </summary>
        public string DoPost(string sUrl, List<KeyValuePair<string, string>> lstBody, List<KeyValuePair<string, string>> lstHeaderParams)
        {
            HttpWebRequest req = this.GetWebRequest(sUrl, "POST", lstHeaderParams);
            if (req == null)
            {
                return "";
            }

            req.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
            byte[] postData = Encoding.UTF8.GetBytes(this.BuildQuery(lstBody));
            try
            {
                Stream reqStream = req.GetRequestStream();
                reqStream.Write(postData, 0, postData.Length);
                reqStream.Close();

                HttpWebResponse rsp = (HttpWebResponse)req.GetResponse();
                Cookies = rsp.Headers.Get("Set-Cookie");
                Encoding encoding = this.GetResponseEncoding(rsp);
                return this.GetResponseAsString(rsp, encoding);
            }
            catch (Exception ex)
            {
                this._sLastError = ex.Message;
                LogUtil.Error("HttpUtil", "DoPost " + _sLastError);
            }

            return "";
        }

        /// <summary>
        /// Sends sRaw unchanged in the given charset, which defaults to utf-8, labelled as
        /// application/json. An unknown charset name throws inside the try and gives "".
        /// </summary>
        public string DoPost(string sUrl, string sRaw, string sCharset, List<KeyValuePair<string, string>> lstHeaderParams)
        {
            HttpWebRequest req = this.GetWebRequest(sUrl, "POST", lstHeaderParams);
            if (req == null)
            {
                return "";
            }

            if (string.IsNullOrEmpty(sCharset))
            {
                sCharset = "utf-8";
            }
            req.ContentType = "application/json;charset=" + sCharset;

            try
            {
                byte[] postData = Encoding.GetEncoding(sCharset).GetBytes(sRaw);
                Stream reqStream = req.GetRequestStream();
                reqStream.Write(postData, 0, postData.Length);
                reqStream.Close();

                HttpWebResponse rsp = (HttpWebResponse)req.GetResponse();
                Cookies = rsp.Headers.Get("Set-Cookie");
                Encoding encoding = this.GetResponseEncoding(rsp);
                return this.GetResponseAsString(rsp, encoding);
            }
            catch (Exception ex)
            {
                this._sLastError = ex.Message;
                LogUtil.Error("HttpUtil", "DoPost " + _sLastError);
            }

            return "";
        }

        /// <summary>
        /// Creates the request and then applies, in order, the proxy flag, the header pairs, the
        /// method, keep-alive, Accept and both timeouts. https URLs also get HTTP/1.0. Any failure,
        /// such as a null or malformed URL, stores the message and returns null.
        /// </summary>
        private HttpWebRequest GetWebRequest(string sUrl, string sMethod, List<KeyValuePair<string, string>> headerParams)
        {
            HttpWebRequest webRequest = null;

            try
            {
                if (sUrl.StartsWith("https", StringComparison.OrdinalIgnoreCase))
                {
                    if (_bIgnoreSSLCheck)
                    {
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                        ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
                        ServicePointManager.CheckCertificateRevocationList = false;
                        ServicePointManager.DefaultConnectionLimit = 512;
                        ServicePointManager.Expect100Continue = false;
                    }

                    webRequest = WebRequest.Create(sUrl) as HttpWebRequest;
                    webRequest.ProtocolVersion = HttpVersion.Version10;
                }
                else
                {
                    webRequest = (HttpWebRequest)WebRequest.Create(sUrl);
                }

                if (_bDisableWebProxy)
                {
                    webRequest.Proxy = null;
                }

                if (headerParams != null && headerParams.Count > 0)
                {
                    for (int i = 0; i < headerParams.Count; i++)
                    {
                        // Headers.Add throws for headers HttpWebRequest reserves for its
                        // properties, such as Content-Type or User-Agent. That lands in the catch,
                        // and the whole request comes back null.
                        webRequest.Headers.Add(headerParams[i].Key, headerParams[i].Value);
                    }
                }

                webRequest.Method = sMethod;
                webRequest.KeepAlive = true;
                webRequest.Accept = "text/xml,text/javascript;*/*";
                webRequest.Timeout = this._nTimeout;
                webRequest.ReadWriteTimeout = this._nReadWriteTimeout;
            }
            catch (Exception ex)
            {
                this._sLastError = ex.Message;
                LogUtil.Error("HttpUtil", "GetWebRequest " + _sLastError);
                webRequest = null;
            }
            
            return webRequest;
        }

        /// <summary>
        /// Reads the full body with the given encoding, unwrapping gzip only when Content-Encoding
        /// says gzip. The finally closes the reader, the stream and the response on every path, so
        /// rsp is unusable after this returns.
        /// </summary>
        public string GetResponseAsString(HttpWebResponse rsp, Encoding encoding)
        {
            Stream stream = null;
            StreamReader reader = null;
            try
            {        
                stream = rsp.GetResponseStream();
                if ("gzip".Equals(rsp.ContentEncoding, StringComparison.OrdinalIgnoreCase))
                {
                    // Wrapping replaces stream, so closing the GZipStream in finally also closes
                    // the underlying response stream.
                    stream = new GZipStream(stream, CompressionMode.Decompress);
                }

                reader = new StreamReader(stream, encoding);
                return reader.ReadToEnd();
            }
            catch (Exception ex)
            {
                this._sLastError = ex.Message;
                LogUtil.Error("HttpUtil", "GetResponseAsString " + _sLastError);
                return "";
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

                if (stream != null)
                {
                    stream.Close();
                }

                if (rsp != null)
                {
                    rsp.Close();
                }
            }
        }

        public string BuildRequestUrl(string sUrl, List<KeyValuePair<string, string>> lstParameters)
        {
            if (lstParameters != null && lstParameters.Count > 0)
            {
                return this.BuildRequestUrl(sUrl, new string[]{this.BuildQuery(lstParameters)});
            }

            return sUrl;
        }

        /// <summary>
        /// Appends each non-empty query. It adds '?' when the URL has none, '&amp;' when it already
        /// has one, and nothing right after a trailing '?' or '&amp;'. For example, "/p" plus
        /// "a=2","b=3" gives "/p?a=2&amp;b=3", and "/p?" plus "a=2" gives "/p?a=2".
        /// </summary>
        public string BuildRequestUrl(string sUrl, params string[] queries)
        {
            if (queries == null || queries.Length == 0)
            {
                return sUrl;
            }

            StringBuilder newUrl = new StringBuilder(sUrl);
            bool hasQuestionMarkRequestUrl = sUrl.Contains("?");
            bool endsWithQuestionMarkRequestUrl = sUrl.EndsWith("?") || sUrl.EndsWith("&");
            foreach (string query in queries)
            {
                if (string.IsNullOrEmpty(query))
                {
                    continue;
                }

                if (!endsWithQuestionMarkRequestUrl)
                {
                    if (hasQuestionMarkRequestUrl)
                    {
                        newUrl.Append('&');
                    }
                    else
                    {
                        newUrl.Append('?');
                        hasQuestionMarkRequestUrl = true;
                    }
                }

                newUrl.Append(query);
                endsWithQuestionMarkRequestUrl = false;
            }

            return newUrl.ToString();
        }

        /// <summary>
        /// Joins key=value pairs with '&amp;' and skips null or empty keys. Values are URL-encoded
        /// as UTF-8, but keys are written as given. For example, ("q","a b") and ("","x") give
        /// "q=a+b".
        /// </summary>
        public string BuildQuery(List<KeyValuePair<string, string>> lstParameters)
        {
            if (lstParameters == null || lstParameters.Count == 0)
            {
                return "";
            }

            StringBuilder postDataStr = new StringBuilder();
            // hasParam puts '&' only between written pairs, so a skipped first key leaves no
            // leading '&'.
            bool hasParam = false;

            for (int i = 0; i < lstParameters.Count; i++)
            {
                string key = lstParameters[i].Key;
                string value = lstParameters[i].Value;
                if (string.IsNullOrEmpty(key))
                {
                    continue;
                }

                if (hasParam)
                {
                    postDataStr.Append("&");
                }
                postDataStr.Append(key);
                postDataStr.Append("=");
                postDataStr.Append(HttpUtility.UrlEncode(value, Encoding.UTF8));
                hasParam = true;
            }

            return postDataStr.ToString();
        }

        /// <summary>
        /// Falls back to utf-8 only when CharacterSet is null or empty; an unrecognised name throws
        /// from GetEncoding, which the calling try catches.
        /// </summary>
        private Encoding GetResponseEncoding(HttpWebResponse rsp)
        {
            string charset = rsp.CharacterSet;
            if (string.IsNullOrEmpty(charset))
            {
                charset = "utf-8";
            }

            return Encoding.GetEncoding(charset);
        }

        public string Cookies = "";

        private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            return true;
        }
    }
}
