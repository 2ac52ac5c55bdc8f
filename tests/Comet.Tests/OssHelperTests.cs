using System;
using System.IO;
using Xunit;

namespace Comet.Tests
{
    // OssHelper fetches the update files through the Aliyun.OSS stand-in, whose objects are files
    // under OSS_LOCAL_ROOT/<endpoint>/<bucket>/<key>.
    public class OssHelperTests
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "comet-oss-" + Path.GetRandomFileName());

        public OssHelperTests()
        {
            Environment.SetEnvironmentVariable("OSS_LOCAL_ROOT", root);
        }

        [Fact]
        public void Oss_DownloadSingleFile_replaces_the_local_copy_with_the_object()
        {
            string obj = Path.Combine(root, (string)App.Get("update.OssConfig", "endpoint"), (string)App.Get("update.OssConfig", "bucketName"), "GpyUpdateFile", "NewVer.ini");
            Directory.CreateDirectory(Path.GetDirectoryName(obj));
            File.WriteAllText(obj, "[SET]\nversion=2.1\n");
            string local = Path.Combine(root, "vertemp.ini");
            File.WriteAllText(local, new string('x', 300));

            Assert.True((bool)App.Call("update.OssHelper", "Oss_DownloadSingleFile", "NewVer.ini", local));

            Assert.Equal("[SET]\nversion=2.1\n", File.ReadAllText(local));
        }

        [Fact]
        public void Oss_DownloadSingleFile_is_false_when_the_object_is_missing()
        {
            Directory.CreateDirectory(root);
            string local = Path.Combine(root, "device_list.txt");

            Assert.False((bool)App.Call("update.OssHelper", "Oss_DownloadSingleFile", "device_list.txt", local));
        }
    }
}
