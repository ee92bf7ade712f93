/*
 * Parses an archive stream in a fixed order: the header, then an optional entry table whose count
 * comes from the header flags, then frames until an end marker. Data frames go to Records and
 * global control blocks go to ExtraRecords. Local control blocks are passed into each following
 * frame read until a data frame arrives. The version comes from a version end record among
 * ExtraRecords and defaults to 1.
 */
global using System;
global using System.Collections.Generic;
global using System.IO;
global using System.Linq;
global using System.Threading.Tasks;
using Protocol.Frames;
using Protocol.Messages;
using RecordKind;

namespace ArchiveReader
{
    class ArchiveFile
    {
        public ArchiveHeader Header { get; private set; }
        public ArchiveEntry[] Entries { get; set; }
        public IList<ProtocolFrame> Records { get; set; }
        public IList<ControlBlock> ExtraRecords { get; set; }
        public ushort Version { get; set; }
        private ArchiveFile()
        {
        }
        /// <summary>
        /// This is the only way to build an instance, since the constructor is private, and it
        /// returns the object only after parsing has finished.
        /// </summary>
        internal static async Task<ArchiveFile> OpenAsync(Stream stream)
        {
            var res = new ArchiveFile();
            await res.ParseAsync(stream).ConfigureAwait(false);
            return res;
        }
        async Task ParseAsync(Stream stream)
        {
            Header = await ArchiveHeader.ReadAsync(stream).ConfigureAwait(false);
            // Without the entries flag, Entries stays null.
            if (Header.GetFlags().HasEntries())
            {
                Entries = await ArchiveUtils.ReadEntriesAsync(stream, Header.GetFlags().GetEntryCount()).ConfigureAwait(false);
            }
            await ReadRecordsAsync(stream).ConfigureAwait(false);
            // This must run after ReadRecordsAsync, because ExtraRecords is still null until that
            // method sets it.
            var resolution = ExtraRecords.OfType<EndRecord>().FirstOrDefault(x => ArchiveUtils.IsVersionRecord(x));
            Version = resolution is not null ? ArchiveUtils.GetVersion(resolution) : (ushort)1;
        }
        async Task ReadRecordsAsync(Stream stream)
        {
            var list = new List<ProtocolFrame>();
            var ddListt = new List<ControlBlock>();
            var vgcvList = new List<ControlBlock>();
            var finished = false;
            while (!finished)
                try
                {
                    var data = await Protocol
                        .Frame.ReadAsync(stream, ddListt).ConfigureAwait(false);
                    // A data frame starts a fresh local list, so local blocks already passed in
                    // are not carried over to later frames.
                    if (data.GetKind() == FrameKind.Data)
                        ddListt = new List<ControlBlock>();
                    switch (data)
                    {
                        case ProtocolFrame chunk:
                            list.Add(chunk);
                            break;
                        case ControlBlock ddChunk:
                            switch (ddChunk.GetKind())
                            {
                                case FrameKind.Local:
                                    ddListt.Add(ddChunk);
                                    break;
                                case FrameKind.Global:
                                    vgcvList.Add(ddChunk);
                                    break;
                            }
                            break;
                        case EndMarker _:
                            finished = true;
                            break;
                    }
                }
                catch (EndOfDataException) when (list.Count > 0)
                {
                    // Running out of data ends the loop only when at least one data frame was
                    // read; with none, the exception reaches the caller.
                    break;
                }
            Records = list.AsReadOnly();
            ExtraRecords = vgcvList.AsReadOnly();
        }
    }
}
