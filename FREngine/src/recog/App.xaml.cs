using System.Windows;

namespace recog
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : System.Windows.Application
    {
        // The main app starts it as "recog.exe isShowUI resultPath lanName files..."; isShowUI "No"
        // is the hidden mode, which takes its work by WM_COPYDATA.
        protected override void OnStartup(StartupEventArgs e)
        {
            if (e.Args.Length > 0) CfgHandle.showStr = e.Args[0];
            if (e.Args.Length > 2) { CfgHandle.resultPath = e.Args[1]; CfgHandle.ocrLanName = e.Args[2]; }
            for (int i = 3; i < e.Args.Length; i++) CfgHandle.filePathList.Add(e.Args[i]);
            base.OnStartup(e);
        }
    }
}
