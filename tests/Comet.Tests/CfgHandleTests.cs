using comet;
using comet.Enums;
using Xunit;

namespace Comet.Tests
{
    public class CfgHandleTests
    {
        [Fact]
        public void GetModule_IsManualCut_reads_the_cut_type_of_the_current_module()
        {
            CfgHandle.SetDefaultParmObj();
            CfgHandle.DocumentParmObj.CutType = (int)Document_CutType.ManualCut;

            CfgHandle.iModuleType = (int)ModuleType.Document;
            Assert.True(CfgHandle.GetModule_IsManualCut());
            CfgHandle.iModuleType = (int)ModuleType.Book;
            Assert.False(CfgHandle.GetModule_IsManualCut());
        }

        [Fact]
        public void File_names_lose_the_characters_a_path_cannot_hold()
        {
            Assert.True(CfgHandle.IsSpecialChar("scan:1"));
            Assert.False(CfgHandle.IsSpecialChar("scan_1"));
            Assert.Equal("a_b_c", CfgHandle.ReplaceSpecialCode("a b:c"));
            Assert.Equal("0007", CfgHandle.SuffixSupplyZero(7, 4));
        }
    }
}
