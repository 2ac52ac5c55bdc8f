/*
 * Defines three response values: none, prompt and force.
 */
namespace Comet.Core
{
    public enum StorageDeviceSelectorEventResponse
    {
        None,
        Prompt,
        Force
    }
}
