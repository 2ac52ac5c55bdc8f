/*
 * Module kinds numbered from Shoot 0 to Contract 8 in declaration order; inserting a member
 * renumbers every module after it.
 */
namespace JALDEFEN.Enums
{
    /// <summary>
    /// 模块类型
    /// </summary>
    public enum ModuleType
    {
        Shoot,
        Document,
        Book,
        Cert,
        Record,
        Udisk,
        Barcode,
        OCR,
        Contract
    }
    
}
