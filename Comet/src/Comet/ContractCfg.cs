namespace comet
{
    /// <summary>
    /// Contract module settings: the values of CfgHandle.ContractParmObj.CutType.
    /// </summary>
    public class ContractCfg
    {
        public enum CutTypeName
        {
            CutTypeNone = 0,
            CutTypeAuto = 1,
            CutTypeManual = 2,
        }
    }
}
