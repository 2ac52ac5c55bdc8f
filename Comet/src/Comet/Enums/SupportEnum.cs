/*
 * Declares six support type values nested in an internal holder class.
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
