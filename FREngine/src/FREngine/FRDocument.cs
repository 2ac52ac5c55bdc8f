namespace FREngine
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Engine document object; its members are those of IFRDocument.
    /// </summary>
    [ComImport, Guid("1200103F-0000-1056-976E-008048D53AE3")]
    public interface FRDocument : IFRDocument
    {
    }
}
