using System;
using System.Collections.Generic;
using System.IO;
using FREngine;

namespace Sample
{
    /// <summary>
    /// Recognises image files with the engine and exports the result in the format that the
    /// extension of the result path names. Each step is announced through StepChangedEvent.
    /// </summary>
    public class Processor : IDisposable
    {
        public delegate void StepChangedEventHandler(string message);

        public event StepChangedEventHandler StepChangedEvent;

        private EngineLoader engineLoader;

        /// <summary>
        /// Loads the engine and its profile, so that processing does not wait for it.
        /// </summary>
        public void WarmUp()
        {
            if (engineLoader == null)
            {
                onStepChanged("Loading engine...");
                engineLoader = new EngineLoader();
                engineLoader.Engine.LoadPredefinedProfile("DocumentConversion_Accuracy");
            }
        }

        public void Process(string srcFilePath, string resultPath, string languageName)
        {
            ProcessEx(new List<string> { srcFilePath }, resultPath, languageName);
        }

        /// <summary>
        /// All images go into one document, in list order, and so into one result file.
        /// </summary>
        public void ProcessEx(List<string> srcFilePath, string resultPath, string languageName)
        {
            WarmUp();
            FileExportFormatEnum format = GetExportFormat(resultPath);
            FRDocument document = engineLoader.Engine.CreateFRDocument();
            try
            {
                onStepChanged("Adding images...");
                for (int i = 0; i < srcFilePath.Count; i++)
                {
                    document.AddImageFile(srcFilePath[i], null, null);
                }

                onStepChanged("Recognizing...");
                DocumentProcessingParams procParams = engineLoader.Engine.CreateDocumentProcessingParams();
                procParams.PageProcessingParams.RecognizerParams.SetPredefinedTextLanguage(GetEngineLanguage(languageName));
                document.Process(procParams);

                onStepChanged("Exporting...");
                document.Export(resultPath, format, null);
            }
            finally
            {
                document.Close();
            }
        }

        /// <summary>
        /// doc and xls results are written as docx and xlsx, like the callers' own export.
        /// </summary>
        public static FileExportFormatEnum GetExportFormat(string resultPath)
        {
            switch (Path.GetExtension(resultPath).ToLowerInvariant())
            {
                case ".doc":
                case ".docx":
                    return FileExportFormatEnum.FEF_DOCX;
                case ".xls":
                case ".xlsx":
                    return FileExportFormatEnum.FEF_XLSX;
                case ".txt":
                    return FileExportFormatEnum.FEF_TextUnicodeDefaults;
                case ".pdf":
                    return FileExportFormatEnum.FEF_PDF;
                case ".rtf":
                    return FileExportFormatEnum.FEF_RTF;
                default:
                    throw new NotSupportedException("No export format for " + resultPath);
            }
        }

        /// <summary>
        /// The names recog offers besides the engine's own: "Auto" (Chinese and English, as the
        /// main app's "中文简体,English") and "中文"/"汉字" (Chinese). Engine names pass as they are.
        /// </summary>
        public static string GetEngineLanguage(string languageName)
        {
            if (languageName == "Auto")
            {
                return "English,ChinesePRC";
            }
            if (languageName == "中文" || languageName == "汉字")
            {
                return "ChinesePRC";
            }
            return languageName;
        }

        private void onStepChanged(string message)
        {
            if (StepChangedEvent != null)
            {
                StepChangedEvent(message);
            }
        }

        public void Dispose()
        {
            if (engineLoader != null)
            {
                engineLoader.Dispose();
                engineLoader = null;
            }
        }
    }
}
