using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace WebTransfer
{
	public static class StreamDownloader
	{
		/// <summary>Copies the file at url into destination, reporting the percentage received.</summary>
		public static async Task CopyUrlToStreamAsync(HttpClient client, string url, Stream destination, int bufferSize, IProgress<float> progress, CancellationToken cancellationToken)
		{
			using (HttpResponseMessage response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancellationToken))
			{
				response.EnsureSuccessStatusCode();
				long? total = response.Content.Headers.ContentLength;
				using (Stream source = await response.Content.ReadAsStreamAsync())
				{
					byte[] buffer = new byte[bufferSize];
					long received = 0;
					int read;
					while ((read = await source.ReadAsync(buffer, 0, buffer.Length, cancellationToken)) > 0)
					{
						await destination.WriteAsync(buffer, 0, read, cancellationToken);
						received += read;
						if (progress != null && total > 0)
						{
							progress.Report(received * 100f / total.Value);
						}
					}
				}
			}
		}
	}
}
