using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace WebTransfer
{
	/// <summary>Stream content that reports the percentage sent while it is posted.</summary>
	public class ProgressStreamContent : HttpContent
	{
		private readonly Stream content;

		private readonly IProgress<float> progress;

		public ProgressStreamContent(Stream content, IProgress<float> progress)
		{
			this.content = content;
			this.progress = progress;
		}

		protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
		{
			byte[] buffer = new byte[81920];
			long total = content.Length;
			long sent = 0;
			int read;
			while ((read = await content.ReadAsync(buffer, 0, buffer.Length)) > 0)
			{
				await stream.WriteAsync(buffer, 0, read);
				sent += read;
				progress.Report(total > 0 ? sent * 100f / total : 100f);
			}
		}

		protected override bool TryComputeLength(out long length)
		{
			length = content.Length;
			return true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				content.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
