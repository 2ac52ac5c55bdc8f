/*
 * Collection behind IEngine.AvailablePredefinedLanguages; it can be walked with foreach or read by
 * int index and Count.
 */
namespace FREngine
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("1200107C-0000-1056-976E-008048D53AE3")]
    public interface IPredefinedLanguages : IEnumerable
    {
        /// <summary>
        /// IndexerName exposes the indexer as Element at DispId 0, which COM treats as the default
        /// member.
        /// </summary>
        [IndexerName("Element"), DispId(0)]
        IPredefinedLanguage this[[In] int Index] { [return: MarshalAs(UnmanagedType.Interface)] get; }

        int Count { [DispId(3)] get; }

    }
}
