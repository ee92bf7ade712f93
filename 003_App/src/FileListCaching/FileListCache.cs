using System;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace FileListCaching
{
    /// <summary>
    /// Opt-in serialization: only members marked with JsonProperty are read or written. A new
    /// property needs the attribute to be kept. The lists and objects stay null when their keys are
    /// absent, and CacheTime falls back to DateTime.MinValue, so a missing time looks like a very
    /// old cache.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class FileListCache
    {
        /// <summary>
        /// 文件列表
        /// </summary>
        private List<JoRZCLe9LjxYGkTqo88.FileItem> files;

        /// <summary>
        /// 消息
        /// </summary>
        private LZa8p0eZxbhulTaUYxt.ResponseMessage message;

        /// <summary>
        /// 对象元信息
        /// </summary>
        private QlK7MMPtoyiRU4cnBXK.ObjectMetadata objectInfo;

        /// <summary>
        /// 文件黑名单
        /// </summary>
        private List<string> blackList;

        /// <summary>
        /// 缓存时间
        /// </summary>
        private DateTime cacheTime;

        /// <summary>
        /// 文件列表
        /// </summary>
        [JsonProperty(PropertyName = "Files")]
        public List<JoRZCLe9LjxYGkTqo88.FileItem> Files { [MethodImpl(MethodImplOptions.NoInlining)] get { return files; } [MethodImpl(MethodImplOptions.NoInlining)] set { files = value; } }

        /// <summary>
        /// 消息
        /// </summary>
        [JsonProperty(PropertyName = "Message")]
        public LZa8p0eZxbhulTaUYxt.ResponseMessage Message { [MethodImpl(MethodImplOptions.NoInlining)] get { return message; } [MethodImpl(MethodImplOptions.NoInlining)] set { message = value; } }

        /// <summary>
        /// 对象元信息
        /// </summary>
        [JsonProperty(PropertyName = "ObjectInfo")]
        public QlK7MMPtoyiRU4cnBXK.ObjectMetadata ObjectInfo { [MethodImpl(MethodImplOptions.NoInlining)] get { return objectInfo; } [MethodImpl(MethodImplOptions.NoInlining)] set { objectInfo = value; } }

        /// <summary>
        /// 文件黑名单
        /// </summary>
        [JsonProperty(PropertyName = "BlackList")]
        public List<string> BlackList { [MethodImpl(MethodImplOptions.NoInlining)] get { return blackList; } [MethodImpl(MethodImplOptions.NoInlining)] set { blackList = value; } }

        /// <summary>
        /// 缓存时间
        /// </summary>
        [JsonProperty("CacheTime")]
        public DateTime CacheTime { [MethodImpl(MethodImplOptions.NoInlining)] get { return cacheTime; } [MethodImpl(MethodImplOptions.NoInlining)] set { cacheTime = value; } }
    }
}
