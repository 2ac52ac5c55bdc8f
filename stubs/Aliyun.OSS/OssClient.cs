// Stand-in for Aliyun.OSS (the Alibaba Cloud OSS SDK, which no registry here serves, and whose cloud
// service this machine cannot reach): only the members comet calls. Objects are files in a folder on
// this machine: <root>/<endpoint>/<bucket>/<key>, where <root> is the OSS_LOCAL_ROOT environment
// variable, or the user's local application-data folder + "/oss" when it is unset.
using System;
using System.IO;

namespace Aliyun.OSS
{
    public class OssClient
    {
        private readonly string endpointFolder;

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret)
        {
            string root = Environment.GetEnvironmentVariable("OSS_LOCAL_ROOT");
            if (string.IsNullOrEmpty(root))
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "oss");
            endpointFolder = Path.Combine(root, endpoint);
        }

        private string ObjectPath(string bucketName, string key)
        {
            return Path.Combine(endpointFolder, bucketName, key.Replace('/', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// The object's content, open for reading; a missing object throws.
        /// </summary>
        public OssObject GetObject(string bucketName, string key)
        {
            string path = ObjectPath(bucketName, key);
            if (!File.Exists(path))
                throw new FileNotFoundException("The specified key does not exist: " + key, path);
            return new OssObject { Content = File.OpenRead(path) };
        }

        /// <summary>
        /// The object's length; a missing object throws.
        /// </summary>
        public ObjectMetadata GetObjectMetadata(string bucketName, string key)
        {
            FileInfo file = new FileInfo(ObjectPath(bucketName, key));
            if (!file.Exists)
                throw new FileNotFoundException("The specified key does not exist: " + key, file.FullName);
            return new ObjectMetadata { ContentLength = file.Length };
        }

        /// <summary>
        /// Appends request.Content at request.Position, which must equal the object's current
        /// length (0 creates the object); any other position throws and nothing is written.
        /// </summary>
        public AppendObjectResult AppendObject(AppendObjectRequest request)
        {
            string path = ObjectPath(request.BucketName, request.Key);
            long length = File.Exists(path) ? new FileInfo(path).Length : 0;
            if (request.Position != length)
                throw new InvalidOperationException("Position is not equal to file length: " + request.Position + " != " + length);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream file = new FileStream(path, FileMode.Append, FileAccess.Write))
            {
                request.Content.CopyTo(file);
            }
            return new AppendObjectResult();
        }
    }

    public class OssObject
    {
        public Stream Content { get; internal set; }
    }

    public class ObjectMetadata
    {
        public long ContentLength { get; set; }
    }

    public class AppendObjectRequest
    {
        public AppendObjectRequest(string bucketName, string key)
        {
            BucketName = bucketName;
            Key = key;
        }

        public string BucketName { get; private set; }

        public string Key { get; private set; }

        public Stream Content { get; set; }

        public long Position { get; set; }
    }

    public class AppendObjectResult
    {
    }
}

// Named by comet's using directives; no type from it is called.
namespace Aliyun.OSS.Common { }
