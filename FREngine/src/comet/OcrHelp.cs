/*
 * Holds the shared engine loader and runs OCR jobs for the UI. loadEngine must run before
 * fillLanguageComboBox or SetRecogLanguage, since both read engineLoader.Engine. The OCR methods
 * show a ProgressBarForm, feed processor step messages into its label, warm up the processor and
 * then process one file or a list into resultPath. Errors from a job are shown in a message box
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SharedTools;
using Sample;

namespace comet
{
    public class OcrHelp
    {
        public static bool isOcrProcess = false;

        /// <summary>
        /// Shared by all static methods; null until loadEngine runs and again after unloadEngine.
        /// </summary>
        public static EngineLoader engineLoader = null;

        /// <summary>
        /// Creates the loader only when none exists and reports true in every case.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static bool loadEngine()
        {
            if (null == engineLoader)
            {
                engineLoader = new EngineLoader();
            }
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static void unloadEngine()
        {
            if (engineLoader != null)
            {
                // After Dispose the field is nulled, so the next loadEngine creates a new loader.
                engineLoader.Dispose();
                engineLoader = null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static void fillLanguageComboBox(ComboBox languageComboBox)
        {
            // prevent duplications
            if (languageComboBox.Items.Count == 0)
            {
                // Any exception, including a null engineLoader when loadEngine has not run, is
                // caught, leaving the box empty or partly filled.
                try
                {
                    if (engineLoader.Engine != null)
                    {
                        // "Auto" is added as the first entry only when recog.CfgHandle.pLangusge
                        // is 0.
                        if (recog.CfgHandle.pLangusge==0)
                        {
                            languageComboBox.Items.Add("Auto");
                        }

                        FREngine.IPredefinedLanguages available = engineLoader.Engine.AvailablePredefinedLanguages;
                        for(int i=0;i<available.Count;i++)
                        {
                           // Languages of the data-type category are skipped; all other predefined
                           // languages are listed by internal name.
                           if(available[i].LanguageCategory != FREngine.LanguageCategoryEnum.LC_DataType)
                           {
                               languageComboBox.Items.Add(available[i].InternalName);
                           }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static FREngine.DocumentProcessingParams SetRecogLanguage(string lanName)
        {
            // A new params object is created on every call, so settings from earlier calls are not
            // carried over.
            FREngine.DocumentProcessingParams docProcessingParams = engineLoader.Engine.CreateDocumentProcessingParams();

            string language = lanName;
            // The name is passed to the engine as a predefined text language, so it should be one
            // of the internal names listed by fillLanguageComboBox.
            docProcessingParams.PageProcessingParams.RecognizerParams.SetPredefinedTextLanguage(language);
            return docProcessingParams;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static void OcrRecogSingleFile(String srcFilePath,string resultPath, string languageName)
        {
            try
            {
            ProgressBarForm progressForm = new ProgressBarForm();
            try
            {
                using (Processor processor = new Processor())
                {
                    // Each step text the processor reports is shown in the progress form's label.
                    processor.StepChangedEvent += new Processor.StepChangedEventHandler(progressForm.ShowMessage);
                    // The bar moves 5, 50, then 99, around warm-up and processing rather than by
                    // measured progress.
                    progressForm.ShowProgress(5);
                    processor.WarmUp();

                    progressForm.ShowProgress(50);
                    processor.Process(srcFilePath, resultPath, languageName);

                    progressForm.ShowProgress(99);
                }
            }
            finally
            {
            	// Runs even when processing fails, so the input filter and wait cursor are always
            	// removed before the error message box appears.
            	progressForm.EndProgress();

            	GC.Collect();
            }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                
            }
        }

        /// <summary>
        /// Follows the same flow as OcrRecogSingleFile but hands the whole list to ProcessEx in one
        /// call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static void OcrRecogMultiFile(List<string> srcFilePath,string resultPath, string languageName)
        {
            try
            {
            ProgressBarForm progressForm = new ProgressBarForm();
            try
            {
                using (Processor processor = new Processor())
                {
                    processor.StepChangedEvent += new Processor.StepChangedEventHandler(progressForm.ShowMessage);
                    progressForm.ShowProgress(5);
                    processor.WarmUp();

                    progressForm.ShowProgress(50);
                    processor.ProcessEx(srcFilePath, resultPath, languageName);
                    progressForm.ShowProgress(99); 
                }
            }
            finally
            {
            	// The processor is already disposed at this point because the using block ends
            	// before the finally.
            	progressForm.EndProgress();

                GC.Collect();
            }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                
            }
        }

    }
}
