/*
 * Read-only collection of IPredefinedLanguage items, enumerable with foreach and reached through
 * IEngine.AvailablePredefinedLanguages.
 */
namespace FREngine
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("1200107C-0000-1056-976E-008048D53AE3"), TypeIdentifier]
    public interface IPredefinedLanguages : IEnumerable
    {
        /// <summary>
        /// IndexerName exposes the indexer as Element, and DispId 0 makes it the default member.
        /// </summary>
        [IndexerName("Element")]
        IPredefinedLanguage this[[In] int Index] { [DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        int Count { [DispId(3)] get; }
    }
}
