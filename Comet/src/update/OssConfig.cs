/*
 * Holds the static OSS endpoint, credentials and bucket name that OssHelper reads when creating
 * each client.
 */
namespace update
{
    class OssConfig
    {

        public static string endpoint = "oss-cn-guangzhou.aliyuncs.com";
        public static string accessKeyId = "YOUR_ACCESS_KEY_ID";
        public static string accessKeySecret = "YOUR_ACCESS_KEY_SECRET";
        public static string bucketName = "example-soft-update";
    }
}
