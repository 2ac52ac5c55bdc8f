/*
 * Nests SupportType, an enum of six members valued 0 to 5.
 */
namespace comet.Enums
{
    class SupportEnum
    {
        public enum SupportType
        {
            QQ1,
            QQ2,
            QQ3,
            QQ4,
            QQ5,
            QQ6
        }
    }
}
