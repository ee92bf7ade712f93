using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using WebTransfer;

public class FileTransferClient
{
    private static string licenseKey = "OTg3Njg3Njc2";
    private static string uploadUrl = ServiceEndpoints.UploadBaseUrl + "OTg3Njg3Njc2";
    private static string proxyAddress;

    /// <summary>
    /// The proxy is built only once, on first use, so SetProxyAddress must be called before any
    /// upload or download; later changes are ignored. If the address is not a valid URI, Lazy
    /// caches the exception and every later access throws it again.
    /// </summary>
    private static Lazy<IWebProxy> lazyProxy = new Lazy<IWebProxy>(CreateProxy);

    public static string GetProxyAddress()
    {
        return proxyAddress;
    }

    public static void SetProxyAddress(string address)
    {
        proxyAddress = address;
    }

    private static IWebProxy CreateProxy()
    {
        // 检查代理地址是否有效
        if (!string.IsNullOrEmpty(GetProxyAddress()))
        {
            return new WebProxy
            {
                Address = new Uri(GetProxyAddress()),
                UseDefaultCredentials = true,
            };
        }
        return null;
    }

    private static IWebProxy GetProxy()
    {
        return lazyProxy.Value;
    }


    public async static Task<UploadResult> UploadFileAsync(
        string filePath,
        Dictionary<string, string> param = null)
    {
        return await UploadFilesWithProgressAsync(uploadUrl, new Dictionary<string, string> {
         {Path.GetFileName(filePath),filePath}
        }, param);
    }

    public async static Task<UploadResult> UploadFileListAsync(
        List<string> filePaths,
        Dictionary<string, string> param = null)
    {
        // Entries are keyed by file name, so two paths that share a file name make ToDictionary
        // throw ArgumentException.
        return await UploadFilesWithProgressAsync(uploadUrl, filePaths.ToDictionary(item => Path.GetFileName(item)), param);
    }


    public async static Task<UploadResult> UploadFilesWithProgressAsync(string urlAction,
        Dictionary<string, string> filePaths,
        Dictionary<string, string> param = null, IProgress<float> progress = null)
    {
        return ResultConverter.ParseResult<UploadResult>(await UploadFilePathsAsync(urlAction, filePaths, param, progress));
    }

    private async static Task<string> UploadSingleFileWithProgressAsync(string urlAction,
        string filePath,
        Dictionary<string, string> param = null, IProgress<float> progress = null)
    {
        return await UploadFilePathsAsync(urlAction, new Dictionary<string, string> {
            {Path.GetFileName(filePath),filePath}
        }, param, progress);
    }

    private async static Task<string> MultipartPostAsync(string urlAction,
     Dictionary<string, Stream> fileStream,
     Dictionary<string, string> paramsDict = null, IProgress<float> progress = null)
    {
        string result;
        if (GetProxy() != null)
        {
            // This sets the process-wide default proxy, which the HttpClient below picks up
            // through its default handler. When no proxy is configured, any earlier default is
            // left as it was.
            WebRequest.DefaultWebProxy = GetProxy();
        }

        using (HttpClient httpClient = new HttpClient())
        {
            httpClient.DefaultRequestHeaders.Add("lic", licenseKey);
            // The boundary is the current tick count in hex; for example, Ticks 255 gives the
            // suffix "ff".
            string text = string.Format("---------------------------{0}", DateTime.Now.Ticks.ToString("x"));
            using (MultipartFormDataContent multipartFormDataContent = new MultipartFormDataContent(text))
            {
                multipartFormDataContent.Headers.Add("binary", "multipart/form-data; boundary=" + text);
                foreach (KeyValuePair<string, Stream> keyValuePair in fileStream)
                {

                    HttpContent httpContent = null;
                    if (progress != null)
                    {
                        httpContent = new ProgressStreamContent(keyValuePair.Value, progress);
                    }
                    else
                    {
                        httpContent = new StreamContent(keyValuePair.Value);
                    }
                    // The key serves as both the form field name and the file name.
                    multipartFormDataContent.Add(httpContent, keyValuePair.Key, keyValuePair.Key);
                }

                if (paramsDict != null)
                {
                    foreach (KeyValuePair<string, string> keyValuePair2 in paramsDict)
                    {
                        StringContent stringContent = new StringContent(keyValuePair2.Value);
                        multipartFormDataContent.Add(stringContent, keyValuePair2.Key);
                    }
                }

                try
                {
                    HttpResponseMessage httpResponseMessage = await httpClient.PostAsync(urlAction, multipartFormDataContent);
                    // A failed status yields only the reason phrase and a thrown error yields its
                    // message, so callers get error text in place of the response body.
                    result = httpResponseMessage.ReasonPhrase;
                    if (httpResponseMessage.IsSuccessStatusCode)
                    {
                        result = await httpResponseMessage.Content.ReadAsStringAsync();
                    }
                }
                catch (Exception ex)
                {
                    result = ex.Message;
                }
            }
        }
        return result;
    }

    private async static Task<string> UploadFilePathsAsync(string urlAction,
        Dictionary<string, string> filePaths,
        Dictionary<string, string> param = null, IProgress<float> progress = null)
    {
        string result;
        // Bad input comes back as a message string instead of an exception, and the converter
        // receives that text.
        if (string.IsNullOrEmpty(urlAction))
        {
            result = "urlAction错误.";
        }
        else if (filePaths == null || filePaths.Count == 0)
        {
            result = "上传内容不能为空.";
        }
        else
        {
            var fileStream = new Dictionary<string, Stream>();
            foreach (var item in filePaths)
            {
                try
                {
                    // Keys are reduced to file names again, so keys that end up identical make Add
                    // throw.
                    var name = Path.GetFileName(item.Key);
                    // FileShare.ReadWrite lets files that other processes still have open for
                    // writing be read.
                    var st = new FileStream(item.Value, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    fileStream.Add(name, st);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            result = await MultipartPostAsync(urlAction, fileStream, param, progress);
        }
        return result;
    }

    public async static Task DownloadFileAsync(string downloadUrl, string saveFilePath, int bufferSize = 81920, IProgress<float> progress = null, CancellationToken cancellationToken = default(CancellationToken),double timeout=20)
    {
        // The download is silently skipped unless both strings are set and GetRemoteFileSize returns a
        // positive value.
        if (!string.IsNullOrEmpty(downloadUrl) && !string.IsNullOrEmpty(saveFilePath) && RemoteFileInspector.GetRemoteFileSize(downloadUrl) > 0)
        {
            if (GetProxy() != null)
            {
                WebRequest.DefaultWebProxy = GetProxy();
            }
            using (HttpClient httpClient = new HttpClient())
            {
                // The timeout is in seconds; the default of 20 allows the whole request 20
                // seconds.
                httpClient.Timeout = TimeSpan.FromSeconds(timeout);
                // FileMode.Create truncates an existing file, so the file is opened only after the
                // checks pass.
                using (FileStream destination = new FileStream(saveFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    await StreamDownloader.CopyUrlToStreamAsync(httpClient, downloadUrl, destination, bufferSize, progress, cancellationToken);
                }
            }
        }
    }

    public async static Task<Stream> DownloadToStreamAsync(string downloadUrl, double timeout = 20)
    {
        if (!string.IsNullOrEmpty(downloadUrl) && RemoteFileInspector.GetRemoteFileSize(downloadUrl) > 0)
        {
            if (GetProxy() != null)
            {
                WebRequest.DefaultWebProxy = GetProxy();
            }
            using (HttpClient httpClient = new HttpClient())
            {
                MemoryStream stream = new MemoryStream();
                httpClient.Timeout = TimeSpan.FromSeconds(timeout);
                await StreamDownloader.CopyUrlToStreamAsync(httpClient, downloadUrl, stream, 81920, null, default(CancellationToken));
                return stream;                
            }
        }
        // Returns null when the URL is empty or the check fails.
        return null;
    }
}
