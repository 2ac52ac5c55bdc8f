namespace FREngine
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Page processing settings; its members are those of IPageProcessingParams.
    /// </summary>
    [ComImport, Guid("12001064-0000-1056-976E-008048D53AE3")]
    public interface PageProcessingParams : IPageProcessingParams
    {
    }
}
